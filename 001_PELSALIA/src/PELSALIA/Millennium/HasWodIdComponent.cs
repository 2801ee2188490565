/*
 * Exposes the id of the assigned id asset through IHasWodId; asset validation counts the component
 * valid only when that asset is assigned.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class HasWodIdComponent : MonoBehaviour, IHasWodId, IValidateAssetCallbackReceiver
    {
        [SerializeField]
        [Tooltip("Wod Id that this component targets")]
        private WodIdAsset _wodId;

        public int GetWodId()
        {
            return _wodId.Id;
        }
        
        public bool IsAssetValid()
        {
            return _wodId != null;
        }
    }
}
