/*
 * A Unity asset, made from the editor's Create menu, that ties an asset reference and two screen
 * category values to a list of WodIdAsset entries. The fields are set in the inspector, and the
 * properties only read them.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;
using ElroRia.Millenium.Alliance.Widgets;
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/AllianceManageCategoryRightLink")]
    public class AllianceManageCategoryRightLink : ScriptableObject
    {
        [SerializeField] private AssetReference _assetReference;
        [SerializeField] private ManageAllianceScreenCategoryType _manageAlliance;
        [SerializeField] private AllianceScreenCategoryType _allianceScreenType;
        /// <summary>
        /// Starts as an empty list, so an asset saved with no entries yields an empty list rather
        /// than null.
        /// </summary>
        [SerializeField] private List<WodIdAsset> _rightWodIds = new List<WodIdAsset>();

        public AssetReference AssetReference => _assetReference;

        public ManageAllianceScreenCategoryType ManageAlliance => _manageAlliance;

        public AllianceScreenCategoryType AllianceScreenType => _allianceScreenType;

        /// <summary>
        /// Returns the stored list itself, so a caller that adds or removes entries changes this
        /// asset's data in memory.
        /// </summary>
        public List<WodIdAsset> RightWodIds => _rightWodIds;
    }
}
