/*
 * Unity asset that holds an editor-filled array of item records and gives them by id through a
 * dictionary built on first use.
 */
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Balancing/AllWodsMetadata")]
    public class AllWodsMetadata : ScriptableObject, IPrepareAssetCallbackReceiver
    {
        public static readonly Dictionary<int, ItemWod> AllWodsStaticList = new Dictionary<int, ItemWod>();

        [SerializeField]
        private ItemWod[] _allWodsList;

        /// <summary>
        /// Built once from _allWodsList on first access; with duplicate ids the last entry wins,
        /// and later edits to the array are not reflected.
        /// </summary>
        Dictionary<int, IItemWod> _allwodsDictionary;
        public Dictionary<int, IItemWod> AllWodsDictionary
        {
            get
            {
                if(_allwodsDictionary == null)
                {
                    _allwodsDictionary = new Dictionary<int, IItemWod>(_allWodsList.Length);
                    for (int i = 0; i < _allWodsList.Length; i++)
                    {
                        _allwodsDictionary[_allWodsList[i].Id] = _allWodsList[i];
                    }
                }
                return _allwodsDictionary;
            }
        }
        
        public bool OnPrepareAsset()
        {
            return true;
        }
    }
}
