/*
 * Turns quest characteristics into localized names, descriptions and icon ids. GetHelper asks the
 * RequirementsSystem for the requirement type string of a quest's completing condition and picks
 * one of several shared IQuestLocalizationHelper instances. When no helper matches, generic
 * affix-based keys are used instead. SetGameConfig fills the historical-stat lookup that
 * TryGetRecordParameterWod reads. The per-type helpers call back into the public methods here,
 * such as GetTargetNameByRecordParameterType and LocalizeDescription, to resolve target names.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Quest.MetaData;
using ElroRia.Millenium.Units;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public static class QuestLocalizationHelper
    {
        /// <summary>
        /// Maps a historical stat's target id to its player action record's RecordParameter. It is
        /// filled only by SetGameConfig and is empty until then.
        /// </summary>
        private static readonly Dictionary<int, RecordParameterWod> HistoricalStatTarget = new Dictionary<int, RecordParameterWod>();
        /// <summary>
        /// Stateless helper instances shared by all quests; GetHelper returns them by reference.
        /// </summary>
        private static readonly QuestHaveBuildingLevelLocalizationHelper HaveBuildingLevelHelper = new QuestHaveBuildingLevelLocalizationHelper();
        private static readonly QuestHaveBuildingLocalizationHelper HaveBuildingHelper = new QuestHaveBuildingLocalizationHelper();
        private static readonly QuestHaveHistoricalStatLocalizationHelper HaveHistoricalStatHelper = new QuestHaveHistoricalStatLocalizationHelper();
        private static readonly QuestHaveStatLocalizationHelper HaveStatHelper = new QuestHaveStatLocalizationHelper();
        private static readonly QuestHaveResearchLocalizationHelper HaveResearchHelper = new QuestHaveResearchLocalizationHelper();
        private static readonly QuestStartTrainingUnitLocalizationHelper StartTrainingUnitHelper = new QuestStartTrainingUnitLocalizationHelper();
        private static readonly QuestStartTrainingTrapLocalizationHelper StartTrainingTrapHelper = new QuestStartTrainingTrapLocalizationHelper();

        private static QuestsMetadata _gameConfig;

        /// <summary>
        /// The three research requirement types share one helper. An unlisted type returns null,
        /// and each caller then uses its own fallback.
        /// </summary>
        private static IQuestLocalizationHelper GetHelper(QuestCharacteristicWod questCharacteristic)
        {
            switch (Systems.Get<RequirementsSystem>().GetRequirementType(questCharacteristic.CompletingCondition.TypeWodId))
            {
                case "haveBuilding":
                    return HaveBuildingHelper;
                case "haveBuildingLevel":
                    return HaveBuildingLevelHelper;
                case "haveHistoricalStatValue":
                    return HaveHistoricalStatHelper;
                case "haveStatValue":
                    return HaveStatHelper;
                case "haveResearch":
                    return HaveResearchHelper;
                case "haveResearchLevel":
                    return HaveResearchHelper;
                case "startResearchLevel":
                    return HaveResearchHelper;
                case "startTrainingUnit":
                    return StartTrainingUnitHelper;
                case "startTrainingTrap":
                    return StartTrainingTrapHelper;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Building requirement types format the custom icon with BuildingLevelIcon and localize
        /// the result. Every other type formats it with Icon and returns the key without localizing
        /// it.
        /// </summary>
        private static string GetCustomIconId(string customIcon,string requirementType)
        {
            switch (requirementType)
            {
                case "haveBuilding":
                    return Systems.Get<LocalizationSystem>()
                        .Text(Systems.Get<IAffixesHolder>().Affixes.BuildingLevelIcon.Format(customIcon));
                case "haveBuildingLevel":
                    return Systems.Get<LocalizationSystem>()
                        .Text(Systems.Get<IAffixesHolder>().Affixes.BuildingLevelIcon.Format(customIcon));
                default:
                    return Systems.Get<IAffixesHolder>().Affixes.Icon.Format(customIcon);
            }
        }

        public static void SetGameConfig(QuestsMetadata config)
        {
            _gameConfig = config;
            // Entries are overwritten but never cleared. A target id that appears in several
            // records maps to the last record's parameter, and ids from an earlier config stay
            // unless replaced.
            for (var i = 0; i < _gameConfig.PlayerActionRecords.Length; i++)
            {
                for (var j = 0; j < _gameConfig.PlayerActionRecords[i].HistoricalStatRecords.Count; j++)
                {
                    HistoricalStatTarget[_gameConfig.PlayerActionRecords[i].HistoricalStatRecords[j].TargetWodId] =
                        _gameConfig.PlayerActionRecords[i].RecordParameter;
                }
            }
        }

        public static string GetLocalizedDescription(QuestCharacteristicWod questCharacteristic,
            int completingConditionValue)
        {
            // A null characteristic gives an empty string. Otherwise a matching helper is used,
            // and failing that the Description affix is applied to the quest name and localized.
            if (questCharacteristic == null)
                return string.Empty;

            var helper = GetHelper(questCharacteristic);
            if (helper != null)
                return helper.GetLocalizedDescription(questCharacteristic, completingConditionValue);

            return Systems.Get<LocalizationSystem>().Text(Systems.Get<IAffixesHolder>().Affixes.Description.Format(questCharacteristic.Name));
        }

        public static string GetLocalizedName(QuestCharacteristicWod questCharacteristic, int completingConditionValue)
        {
            if (questCharacteristic == null)
                return string.Empty;

            var helper = GetHelper(questCharacteristic);
            if (helper != null)
                return helper.GetLocalizedName(questCharacteristic, completingConditionValue);

            // The fallback localizes the GetName key directly, without the affix the description
            // fallback applies; completingConditionValue is not used here.
            return GetQuestName(questCharacteristic.GetName());
        }

        public static string GetIconId(BaseQuestCharacteristicsWod questCharacteristic)
        {
            if (questCharacteristic == null)
            {
                return String.Empty;
            }

            // A non-empty CustomIcon takes priority over the helper's icon and is formatted
            // according to the requirement type.
            if (questCharacteristic.CustomIcon != String.Empty)
            {
                var requirementType = Systems.Get<RequirementsSystem>().
                    GetRequirementType(questCharacteristic.CompletingCondition.TypeWodId);
                return GetCustomIconId(questCharacteristic.CustomIcon, requirementType);
            }
            

            var helper = GetHelper(questCharacteristic);

            return helper != null ? helper.GetIconId(questCharacteristic) : String.Empty;
        }

        /// <summary>
        /// Resolves a display name by target kind. Unit and Trap return an empty string when the
        /// target id is unknown, None returns empty, and any unlisted enum value returns the enum's
        /// own name.
        /// </summary>
        public static string GetTargetNameByRecordParameterType(RecordParameterWod recordParameter)
        {
            switch (recordParameter.Type)
            {
                case RecordParameterType.Unit:
                    var unitSystem = Systems.Get<UnitsSystem>();
                    return unitSystem.GetUnitWod(recordParameter.TargetWodId) != null
                        ? Systems.Get<LocalizationSystem>().Text(unitSystem.GetName(recordParameter.TargetWodId))
                        : string.Empty;
                case RecordParameterType.WorldMapObject:
                    var worldMapSystem = Systems.Get<WorldMapSystem>();
                    return LocalizeName(worldMapSystem.FindWorldMapObjectWodById(recordParameter.TargetWodId).Name);
                case RecordParameterType.Trap:
                    var unitSystemTraps = Systems.Get<TrapsSystem>();
                    return unitSystemTraps.GetUnitWod(recordParameter.TargetWodId) != null
                        ? unitSystemTraps.GetLocalizedName(recordParameter.TargetWodId)
                        : string.Empty;
                case RecordParameterType.MainBaseStat:
                    var statsSystem = Systems.Get<MillenniumStatsSystem>();
                    return LocalizeName(statsSystem.GetStatWodById(recordParameter.TargetWodId).Name);
                case RecordParameterType.None:
                    return string.Empty;
                default:
                    return recordParameter.Type.ToString();
            }
        }

        public static string GetQuestName(string questCharacteristicKey)
        {
            return Systems.Get<LocalizationSystem>().Text(questCharacteristicKey);
        }

        /// <summary>
        /// targetName is localized as a key first. The localized name and localized number then
        /// become the two format arguments of localizeKey, in that order.
        /// </summary>
        public static string LocalizeDescription(string localizeKey, string targetName, int conditionValue)
        {
            var localizedName = Systems.Get<LocalizationSystem>().Text(targetName);
            var localizedNumber = Systems.Get<LocalizationSystem>().Number(conditionValue);
            return Systems.Get<LocalizationSystem>().Text(localizeKey, localizedName, localizedNumber);
        }

        /// <summary>
        /// Variant with only the localized number as the format argument.
        /// </summary>
        public static string LocalizeDescription(string localizeKey, int conditionValue)
        {
            var localizedNumber = Systems.Get<LocalizationSystem>().Number(conditionValue);
            return Systems.Get<LocalizationSystem>().Text(localizeKey, localizedNumber);
        }

        public static string LocalizeName(string name)
        {
            // Applies the Name affix to the raw name before localizing it.
            return Systems.Get<LocalizationSystem>().Text(Systems.Get<IAffixesHolder>().Affixes.Name.Format(name));
        }

        public static bool TryGetRecordParameterWod(QuestCharacteristicWod questCharacteristic, out RecordParameterWod recordParameter)
        {
            // Keyed by the quest's completing-condition target id; returns false until
            // SetGameConfig has added that id.
            return HistoricalStatTarget.TryGetValue(questCharacteristic.CompletingCondition.TargetWodId, out recordParameter);
        }
    }
}
