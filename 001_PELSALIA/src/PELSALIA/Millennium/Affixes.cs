/*
 * Defines reusable format strings as Unity assets, along with a bundle that groups them. Affix
 * holds one composite format string set in the inspector, and Format fills its placeholders
 * through string.Format. Affixes holds many Affix references as serialized private fields and
 * exposes each through a read-only property. Callers pick one affix and format a value with it, as
 * LanguageLocalizerSystem does with Name to build a localization key.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {

    [System.Serializable]
    [CreateAssetMenu(menuName = "ScriptableObjects/Affix")]
    public class Affix : ScriptableObject {
        [SerializeField] private string _format;
        /// <summary>
        /// With a format such as "lang_{0}" and the argument "fr", the result is "lang_fr".
        /// string.Format throws FormatException when the format refers to a placeholder index that
        /// has no matching argument.
        /// </summary>
        public string Format(params object[] args) {
            return string.Format(_format, args);
        }
    }

    public class Affixes : ScriptableObject {
        /// <summary>
        /// The attribute applies to every field in this single declaration, so all of them are
        /// serialized and assigned in the inspector even though they are private. An unassigned
        /// slot stays null, and calling Format through its property then throws
        /// NullReferenceException.
        /// </summary>
        [SerializeField]
        private Affix _desc, _title, _name, _icon, _banner, _iconlist, _message, _buildingLevelName, _buildingLevelIcon, _consumableLongName,
            _resourceProductionCapacityName, _resourceOverallProductionCapacityName, _taskPrimaryDescriptionName, _taskSecondaryDescriptionName,
            _combatAssetWeakAgainstName, _combatAssetStrongAgainstName, _combatAssetSpecialityName, _combatAssetStatisticStatName, _combatAssetTierName,
            _boostName, _boostInfo1, _boostInfo2, _allianceManageIcon, _allianceBasicName, _heroSkillName, _heroBoostCategoryTitle, _heroIcon, _heroLevelUp,
            _hero3DModel,
            _taskIconName, _taskQueueIsFullName, _taskQueueIsFullDialogTitle, _taskQueueIsFullDialogDescription, _taskMissionIconName, _secondQueueTaskDeactivated, _secondQueueTaskExpiration,
            _offerBackground, _informationDialogTitle, _informationDialogDesc, _oneTimeRewardDialog, _oneTimeRewardTitle, _oneTimeRewardDesc, _veinQuality, _range, _localNotificationTitle,
            _localNotificationDescription, _taskCancelDialogTitle, _taskCancelDialogDescription,
            _craftingQualityName,
            _craftingEquipmentIcon,
            _craftingCratesEmptyList;

        /// <summary>
        /// Each property only returns its backing field and has no setter, so these references
        /// change only through serialized data. Description reads _desc, and IconList reads
        /// _iconlist.
        /// </summary>
        public Affix Description { get { return _desc; } }
        public Affix Title { get { return _title; } }
        /// <summary>
        /// LanguageLocalizerSystem formats a language's Name with this affix and passes the result
        /// to LocalizationSystem.Text.
        /// </summary>
        public Affix Name { get { return _name; } }
        public Affix Icon { get { return _icon; } }
        public Affix Banner { get { return _banner; } }
        public Affix IconList { get { return _iconlist; } }
        public Affix Message { get { return _message; } }
        public Affix BuildingLevelName { get { return _buildingLevelName; } }
        public Affix BuildingLevelIcon { get { return _buildingLevelIcon; } }
        public Affix ConsumableLongName { get { return _consumableLongName; } }
        public Affix ResourceProductionCapacityName { get { return _resourceProductionCapacityName; } }
        public Affix ResourceOverallProductionCapacityName { get { return _resourceOverallProductionCapacityName; } }
        public Affix TaskPrimaryDescriptionName { get { return _taskPrimaryDescriptionName; } }
        public Affix TaskSecondaryDescriptionName { get { return _taskSecondaryDescriptionName; } }
        public Affix CombatAssetWeakAgainstName { get { return _combatAssetWeakAgainstName; } }
        public Affix CombatAssetStrongAgainstName { get { return _combatAssetStrongAgainstName; } }
        public Affix CombatAssetSpecialityName { get { return _combatAssetSpecialityName; } }
        public Affix CombatAssetStatisticStatName { get { return _combatAssetStatisticStatName; } }
        public Affix CombatAssetTierName { get { return _combatAssetTierName; } }
        public Affix BoostName { get { return _boostName; } }
        public Affix BoostInfo1 { get { return _boostInfo1; } }
        public Affix BoostInfo2 { get { return _boostInfo2; } }
        public Affix AllianceManageIcon { get { return _allianceManageIcon; } }
        public Affix AllianceBasicName { get { return _allianceBasicName; } }
        public Affix HeroSkillName { get { return _heroSkillName; } }
        public Affix HeroBoostCategoryTitle { get { return _heroBoostCategoryTitle; } }
        public Affix HeroIcon { get { return _heroIcon; } }
        public Affix HeroLevelUp { get { return _heroLevelUp; } }
        public Affix Hero3DModel { get { return _hero3DModel; } }
        public Affix TaskIconName { get { return _taskIconName; } }
        public Affix TaskQueueIsFullName { get { return _taskQueueIsFullName; } }
        public Affix TaskQueueIsFullDialogTitle { get { return _taskQueueIsFullDialogTitle; } }
        public Affix TaskQueueIsFullDialogDescription { get { return _taskQueueIsFullDialogDescription; } }
        public Affix TaskMissionIconName { get { return _taskMissionIconName; } }
        public Affix SecondQueueTaskDeactivated { get { return _secondQueueTaskDeactivated; } }
        public Affix SecondQueueTaskExpiration { get { return _secondQueueTaskExpiration; } }
        public Affix OfferBackground { get { return _offerBackground; } }
        public Affix InformationDialogTitle { get { return _informationDialogTitle; } }
        public Affix InformationDialogDesc { get { return _informationDialogDesc; } }
        public Affix OneTimeRewardDialog { get { return _oneTimeRewardDialog; } }
        public Affix OneTimeRewardTitle { get { return _oneTimeRewardTitle; } }
        public Affix OneTimeRewardDesc { get { return _oneTimeRewardDesc; } }
        public Affix VeinQuality { get { return _veinQuality; } }
        public Affix Range { get { return _range; } }
        public Affix LocalNotificationTitle { get { return _localNotificationTitle; } }
        public Affix LocalNotificationDescription { get { return _localNotificationDescription; } }
        public Affix TaskCancelDialogTitle { get { return _taskCancelDialogTitle; } }
        public Affix TaskCancelDialogDescription { get { return _taskCancelDialogDescription; } }
        public Affix CraftingQualityName { get { return _craftingQualityName; } }
        public Affix CraftingEquipmentIcon { get { return _craftingEquipmentIcon; } }
        /// <summary>
        /// Adding an affix needs both a field in the declaration above and a property here; without
        /// the field, the inspector has nothing to assign.
        /// </summary>
        public Affix CraftingCratesEmptyList { get { return _craftingCratesEmptyList; } }
    }

} // PELSALIA.Millennium
