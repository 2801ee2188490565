/*
 * Stores data per player by forwarding each save, load and remove to the shared ISave system, with
 * the object id suffixed by the current PlayerId from AccountSystem. The key is rebuilt on every
 * call, so after the player changes, the same object id reaches a different entry.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    // ReSharper disable once InconsistentNaming
    internal class AccountSaveSystem : MonoBehaviour, ISaveAccountData
    {
        /// <summary>
        /// The key is the object id followed by the player id: "Inventory" with PlayerId 42 gives
        /// "Inventory42", and while no id is stored PlayerId reads 0, giving "Inventory0".
        /// </summary>
        public const string SAVE_FORMAT = "{0}{1}";

        public void AwakeSystem()
        {
        }

        public void PostAwakeSystem()
        {
        }

        public bool LoadData()
        {
            // Nothing is loaded here because the data lives in ISave, so success is reported at
            // once.
            return true;
        }

        public void Save<T>(string objectId, T data)
        {
            Systems.Get<ISave>().Save(GetKey(objectId), data);
        }

        public bool Load<T>(string objectId, ref T outObject)
        {
            return Systems.Get<ISave>().Load(GetKey(objectId), ref outObject);
        }

        public bool Remove(string objectId)
        {
            return Systems.Get<ISave>().Remove(GetKey(objectId));
        }

        public void Clear()
        {
            throw new System.NotImplementedException();
        }

        public void SaveToPersistentLocation()
        {
            Systems.Get<ISave>().SaveToPersistentLocation();
        }

        public string[] GetAllSavedKeys()
        {
            return Systems.Get<ISave>().GetAllSavedKeys();
        }

        private string GetKey(string objectId)
        {
            long playerId = Systems.Get<AccountSystem>().PlayerId;
            return string.Format(SAVE_FORMAT, objectId, playerId);
        }
    }
}
