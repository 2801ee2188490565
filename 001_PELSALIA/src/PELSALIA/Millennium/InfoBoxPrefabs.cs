/*
 * A ScriptableObject asset that gathers an info box's configuration in one place. It holds
 * localization keys for labels and formats, affixes for tile names, info and icons, a player stat
 * asset, default label and button parameters, and a title per info box group. InfoBoxParameters
 * carries a reference to it through its Prefabs field.
 */
namespace PELSALIA.Millennium
{
    using System;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;

    [Serializable]
    public class InfoBoxPrefabs : ScriptableObject
    {
        [SerializeField] public LocalizationKey LocationFormatKey;
        [SerializeField] public LocalizationKey InfoKey;
        [SerializeField] public LocalizationKey UnknownKey;
        [SerializeField] public LocalizationKey InterceptKey;
        [SerializeField] public LocalizationKey ReinforceKey;
        [SerializeField] public LocalizationKey AttackKey;
        [SerializeField] public LocalizationKey TargetKey;
        [SerializeField] public LocalizationKey TimeRemainingKey;
        [SerializeField] public LocalizationKey UnitCountKey;
        [SerializeField] public LocalizationKey StatusKey;
        [SerializeField] public LocalizationKey OwnerKey;
        [SerializeField] public LocalizationKey MightKey;
        [SerializeField] public LocalizationKey KillsKey;
        [SerializeField] public LocalizationKey AllianceKey;
        [SerializeField] public LocalizationKey NameAndTagKey;
        [SerializeField] public LocalizationKey MiningCampKey;
        [SerializeField] public LocalizationKey LockedRegionKey;
        [SerializeField] public LocalizationKey ProportionKey;
        [SerializeField] public LocalizationKey PveLicenseCountMax;
        [SerializeField] public Affix TileNameAffix;
        [SerializeField] public Affix TileInfoAffix;
        [SerializeField] public WodIdAsset PowerPlayerStat;
        [SerializeField] public Affix WorldMapTileIcon;
        [SerializeField] public LabelParameters DefaultLabelTitle;
        [SerializeField] public LabelParameters DefaultLabelText;
        [SerializeField] public DefaultButtonParameters DefaultButton;
        /// <summary>
        /// Maps each InfoBoxGroup to the localization key of its title. The entries are serialized
        /// through InfoBoxGroupTexts.
        /// </summary>
        [SerializeField] public InfoBoxGroupTexts Titles;
    }
}
