/*
 * Builds quest display text and icon ids by reading the requirement type of a quest's completing
 * condition and sending it to a helper for buildings, stats, historical stats or research.
 * SetGameConfig has to run before historical-stat quests are shown. It fills a static map from
 * each historical stat record's target id to the record parameter of the action record that holds
 * it. Most helpers finish in LocalizeDescription or LocalizationSystem.Text, which fill a
 * localization key with a localized target name and the condition value rendered as a number.
 * Description and icon requests for unlisted requirement types return an empty string, while names
 * fall back to the quest's own name key.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Research;
using ElroRia.Millenium.Units;
using ElroRia.Millenium.Units.Metadata;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Quest.MetaData;
using ElroRia.Millenium.UnlockTree.Data;

namespace ElroRia.Millenium.Quest.Data
{
	public static class QuestLocalizationHelper
	{
		private static GameConfig _gameConfig;

		/// <summary>
		/// Keyed by historical stat record TargetWodId and shared by every caller because it is
		/// static. SetGameConfig writes into it without clearing it first, so entries from an
		/// earlier config stay unless a later one overwrites the same id.
		/// </summary>
		private static Dictionary<int, RecordParameterWod> _historicalStatTarget = new Dictionary<int, RecordParameterWod>();

		/// <summary>
		/// Call this before any historical-stat quest is localized. Until it runs, those quests
		/// find no map entry: descriptions fall back to Name, and names and icons come back empty.
		/// </summary>
		public static void SetGameConfig(GameConfigScriptable config)
		{
			_gameConfig = config.GameConfig;
			for (int i = 0; i < _gameConfig.PlayerActionRecords.Count; i++)
			{
				for (int j = 0; j < _gameConfig.PlayerActionRecords[i].HistoricalStatRecords.Count; j++)
				{
					// The indexer overwrites instead of throwing. When two records target the same
					// id, the record parameter of the later player action record wins.
					_historicalStatTarget[_gameConfig.PlayerActionRecords[i].HistoricalStatRecords[j].TargetWodId] = _gameConfig.PlayerActionRecords[i].RecordParameter;
				}
			}
		}

		/// <summary>
		/// A null quest returns an empty string. Building and building-level quests share one
		/// formatter, and so do research and research-level quests. Any other requirement type also
		/// returns empty.
		/// </summary>
		public static string GetLocalizedDescription(QuestCharacteristicWod questCharacteristic, int completingConditionValue)
		{
			if (questCharacteristic != null)
			{
				string requirementType = Systems.Get<RequirementsSystem>().GetRequirementType(questCharacteristic.CompletingCondition.TypeWodId);
				switch (requirementType)
				{
				case "haveBuilding":
					return GetBuildingQuestLocalizedDescription(questCharacteristic, completingConditionValue);
				case "haveBuildingLevel":
					return GetBuildingQuestLocalizedDescription(questCharacteristic, completingConditionValue);
				case "haveStatValue":
					return GetStatQuestLocalizedText(questCharacteristic, completingConditionValue);
				case "haveHistoricalStatValue":
					return GetHistoriclaStatQuestLocalizedText(questCharacteristic, completingConditionValue);
				case "haveResearch":
					return GetResearchDescription(questCharacteristic, completingConditionValue);
				case "haveResearchLevel":
					return GetResearchDescription(questCharacteristic, completingConditionValue);
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Building quests use the Names key as it stands, and building-level quests choose a count
		/// variant. Historical-stat, stat and research quests insert their target's localized name.
		/// Any other type localizes GetName() on its own.
		/// </summary>
		public static string GetLocalizedName(QuestCharacteristicWod questCharacteristic, int completingConditionValue)
		{
			if (questCharacteristic != null)
			{
				string requirementType = Systems.Get<RequirementsSystem>().GetRequirementType(questCharacteristic.CompletingCondition.TypeWodId);
				switch (requirementType)
				{
				case "haveBuilding":
					return GetQuestName(questCharacteristic.Names);
				case "haveBuildingLevel":
					return GetBuildingLevelName(completingConditionValue, questCharacteristic.Name);
				case "haveHistoricalStatValue":
					return GetHistoricalStatQuestName(questCharacteristic);
				case "haveStatValue":
					return GetStatQuestName(questCharacteristic);
				case "haveResearchLevel":
				case "haveResearch":
					return GetResearchName(questCharacteristic);
				default:
					return GetQuestName(questCharacteristic.GetName());
				}
			}
			return string.Empty;
		}

		public static string GetIconId(BaseQuestCharacteristicsWod questCharacteristic)
		{
			if (questCharacteristic != null)
			{
				// A non-empty custom icon overrides the type dispatch completely. Stat-value
				// quests have no case below, so without a custom icon they get an empty id.
				if (questCharacteristic.CustomIcon != string.Empty)
				{
					return GetCustomIconId(questCharacteristic.CustomIcon);
				}
				string requirementType = Systems.Get<RequirementsSystem>().GetRequirementType(questCharacteristic.CompletingCondition.TypeWodId);
				switch (requirementType)
				{
				case "haveBuilding":
					return GetBuildingIconId(questCharacteristic);
				case "haveBuildingLevel":
					return GetBuildingIconId(questCharacteristic);
				case "haveHistoricalStatValue":
					return GetTargetIconIdByRecordParameterType(questCharacteristic);
				case "haveResearch":
					return GetResearchIconId(questCharacteristic);
				case "haveResearchLevel":
					return GetResearchIconId(questCharacteristic);
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// The target id can be a building characteristic id or a building id whose
		/// CharacteristicId leads to a characteristic, and the direct characteristic lookup is
		/// tried first. If neither resolves, GetDescription() is returned without localization.
		/// </summary>
		private static string GetBuildingQuestLocalizedDescription(QuestCharacteristicWod questCharacteristic, int completingConditionValue)
		{
			IBuildingCharacteristicWod characteristicBuilding;
			if ((characteristicBuilding = Systems.Get<BuildingSystem>().GetCharacteristicWod_System(questCharacteristic.CompletingCondition.TargetWodId)) != null)
			{
				return LocalizeDescription(questCharacteristic.GetDescription(), characteristicBuilding.Names, completingConditionValue);
			}
			IBuildingWod building;
			if ((building = Systems.Get<BuildingSystem>().GetBuildingWod(questCharacteristic.CompletingCondition.TargetWodId)) != null && (characteristicBuilding = Systems.Get<BuildingSystem>().GetCharacteristicWod_System(building.CharacteristicId)) != null)
			{
				return LocalizeDescription(questCharacteristic.GetDescription(), characteristicBuilding.Names, completingConditionValue);
			}
			return questCharacteristic.GetDescription();
		}

		/// <summary>
		/// A value of 1 chooses the affix formatted with 1, and any other value (0, negatives, 5)
		/// chooses the one formatted with 2. The real count is still passed to Text, so level 5
		/// uses the second variant and shows 5.
		/// </summary>
		private static string GetBuildingLevelName(int completingConditionValue, string questCharacteristicName)
		{
			if (completingConditionValue == 1)
			{
				return Systems.Get<LocalizationSystem>().Text(Systems.Get<IAffixesHolder>().Affixes.BuildingLevelName.Format(questCharacteristicName, 1), completingConditionValue);
			}
			return Systems.Get<LocalizationSystem>().Text(Systems.Get<IAffixesHolder>().Affixes.BuildingLevelName.Format(questCharacteristicName, 2), completingConditionValue);
		}

		/// <summary>
		/// Follows the same two-step building resolution as the description helper, but returns an
		/// empty id when nothing resolves.
		/// </summary>
		private static string GetBuildingIconId(QuestCharacteristicWod questCharacteristic)
		{
			IBuildingCharacteristicWod characteristicBuilding;
			if ((characteristicBuilding = Systems.Get<BuildingSystem>().GetCharacteristicWod_System(questCharacteristic.CompletingCondition.TargetWodId)) != null)
			{
				return characteristicBuilding.IconId;
			}
			IBuildingWod building;
			if ((building = Systems.Get<BuildingSystem>().GetBuildingWod(questCharacteristic.CompletingCondition.TargetWodId)) != null && (characteristicBuilding = Systems.Get<BuildingSystem>().GetCharacteristicWod_System(building.CharacteristicId)) != null)
			{
				return characteristicBuilding.IconId;
			}
			return string.Empty;
		}

		/// <summary>
		/// When a custom localisation string is set, the stat's localized name fills the first slot
		/// and the value the second. Otherwise the value is the only argument. An unknown stat
		/// returns the raw Name.
		/// </summary>
		private static string GetStatQuestLocalizedText(QuestCharacteristicWod questCharacteristic, int completingConditionValue)
		{
			IItemWod stat;
			if ((stat = Systems.Get<MillenniumStatsSystem>().GetStatWodById(questCharacteristic.CompletingCondition.TargetWodId)) != null)
			{
				if (questCharacteristic.CustomLocalisationString != string.Empty)
				{
					return LocalizeDescription(questCharacteristic.GetDescription(), LocalizeName(stat.Name), completingConditionValue);
				}
				return LocalizeDescription(questCharacteristic.GetDescription(), completingConditionValue);
			}
			return questCharacteristic.Name;
		}

		/// <summary>
		/// Names is used as the localization key, with the localized stat name as its argument. An
		/// unknown stat returns Names unlocalized.
		/// </summary>
		private static string GetStatQuestName(QuestCharacteristicWod questCharacteristic)
		{
			IItemWod stat;
			if ((stat = Systems.Get<MillenniumStatsSystem>().GetStatWodById(questCharacteristic.CompletingCondition.TargetWodId)) != null)
			{
				return Systems.Get<LocalizationSystem>().Text(questCharacteristic.Names, LocalizeName(stat.Name));
			}
			return questCharacteristic.Names;
		}

		/// <summary>
		/// The target is resolved through the map built by SetGameConfig. Custom strings containing
		/// "dailyquest" name unit and trap targets by their class instead of the specific unit or
		/// trap.
		/// </summary>
		private static string GetHistoriclaStatQuestLocalizedText(QuestCharacteristicWod questCharacteristic, int completingConditionValue)
		{
			if (_historicalStatTarget.TryGetValue(questCharacteristic.CompletingCondition.TargetWodId, out var recordParameter))
			{
				if (questCharacteristic.CustomLocalisationString != string.Empty)
				{
					if (questCharacteristic.CustomLocalisationString != string.Empty && questCharacteristic.CustomLocalisationString.Contains("dailyquest"))
					{
						string targetName = DailyQuestExceptions(recordParameter);
						return LocalizeDescription(questCharacteristic.GetDescription(), targetName, completingConditionValue);
					}
					return LocalizeDescription(questCharacteristic.GetDescription(), GetTargetNameByRecordParameterType(recordParameter), completingConditionValue);
				}
				return LocalizeDescription(questCharacteristic.GetDescription(), completingConditionValue);
			}
			return questCharacteristic.Name;
		}

		/// <summary>
		/// Only Unit, Trap and MainBaseStat targets get a name inserted. Other parameter types
		/// localize the name key alone. An unmapped target returns empty, unlike the description,
		/// which falls back to Name.
		/// </summary>
		private static string GetHistoricalStatQuestName(QuestCharacteristicWod questCharacteristic)
		{
			if (_historicalStatTarget.TryGetValue(questCharacteristic.CompletingCondition.TargetWodId, out var recordParameter))
			{
				switch (recordParameter.Type)
				{
				case RecordParameterType.Unit:
				case RecordParameterType.Trap:
				case RecordParameterType.MainBaseStat:
					if (questCharacteristic.CustomLocalisationString != string.Empty && questCharacteristic.CustomLocalisationString.Contains("dailyquest"))
					{
						string hasDailyquestCustomLocalization = DailyQuestExceptions(recordParameter);
						return Systems.Get<LocalizationSystem>().Text(questCharacteristic.GetName(), hasDailyquestCustomLocalization);
					}
					string targetName = GetTargetNameByRecordParameterType(recordParameter);
					return Systems.Get<LocalizationSystem>().Text(questCharacteristic.GetName(), targetName);
				default:
					return GetQuestName(questCharacteristic.GetName());
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Only unit and trap targets produce an icon, and only when their record exists. World map
		/// objects, main base stats and None give an empty id.
		/// </summary>
		private static string GetTargetIconIdByRecordParameterType(QuestCharacteristicWod questCharacteristic)
		{
			if (_historicalStatTarget.TryGetValue(questCharacteristic.CompletingCondition.TargetWodId, out var recordParameter))
			{
				switch (recordParameter.Type)
				{
				case RecordParameterType.Unit:
					return (Systems.Get<UnitsSystem>().GetUnitWod(recordParameter.TargetWodId) != null) ? Systems.Get<UnitsSystem>().GetIcon(recordParameter.TargetWodId) : string.Empty;
				case RecordParameterType.WorldMapObject:
					return string.Empty;
				case RecordParameterType.Trap:
					return (Systems.Get<TrapsSystem>().GetUnitWod(recordParameter.TargetWodId) != null) ? Systems.Get<TrapsSystem>().GetIcon(recordParameter.TargetWodId) : string.Empty;
				case RecordParameterType.MainBaseStat:
					return string.Empty;
				case RecordParameterType.None:
					return string.Empty;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Unit names are localized with Text, trap names already arrive localized from
		/// TrapsSystem, and world map objects and main base stats go through LocalizeName's affix
		/// key. Any enum value not listed returns its enum name as text.
		/// </summary>
		private static string GetTargetNameByRecordParameterType(RecordParameterWod recordParameter)
		{
			switch (recordParameter.Type)
			{
			case RecordParameterType.Unit:
				return (Systems.Get<UnitsSystem>().GetUnitWod(recordParameter.TargetWodId) != null) ? Systems.Get<LocalizationSystem>().Text(Systems.Get<UnitsSystem>().GetName(recordParameter.TargetWodId)) : string.Empty;
			case RecordParameterType.WorldMapObject:
				return LocalizeName(Systems.Get<WorldMapSystem>().FindWorldMapObjectWodById(recordParameter.TargetWodId).Name);
			case RecordParameterType.Trap:
				return (Systems.Get<TrapsSystem>().GetUnitWod(recordParameter.TargetWodId) != null) ? Systems.Get<TrapsSystem>().GetLocalizedName(recordParameter.TargetWodId) : string.Empty;
			case RecordParameterType.MainBaseStat:
				return LocalizeName(Systems.Get<MillenniumStatsSystem>().GetStatWodById(recordParameter.TargetWodId).Name);
			case RecordParameterType.None:
				return string.Empty;
			default:
				return recordParameter.Type.ToString();
			}
		}

		/// <summary>
		/// For unit and trap targets this returns the class name from TargetClassWodId, or empty
		/// when the record is missing. Every other type falls through to the regular target name.
		/// </summary>
		private static string DailyQuestExceptions(RecordParameterWod recordParameter)
		{
			switch (recordParameter.Type)
			{
			case RecordParameterType.Unit:
			{
				UnitWod unit = Systems.Get<UnitsSystem>().GetUnitWod(recordParameter.TargetWodId);
				return (unit != null) ? Systems.Get<UnitsSystem>().GetClassNameById(unit.TargetClassWodId) : string.Empty;
			}
			case RecordParameterType.Trap:
			{
				TrapWod trap = Systems.Get<TrapsSystem>().GetUnitWod(recordParameter.TargetWodId);
				return (trap != null) ? Systems.Get<TrapsSystem>().GetClassNameById(trap.TargetClassWodId) : string.Empty;
			}
			default:
				return GetTargetNameByRecordParameterType(recordParameter);
			}
		}

		/// <summary>
		/// The tree description serves only as an existence check. A target id whose structure type
		/// has no tree description returns an empty string.
		/// </summary>
		private static string GetResearchName(QuestCharacteristicWod questCharacteristic)
		{
			ResearchSystem researchSystem = Systems.Get<ResearchSystem>();
			UnlockTreeStructureType lastCharacteristicTreeStructureType = researchSystem.GetTreeStructureType(questCharacteristic.CompletingCondition.TargetWodId);
			ResearchTreeDescription treeDescription = researchSystem.GetTreeDescription(lastCharacteristicTreeStructureType);
			if (treeDescription != null)
			{
				string researchName = researchSystem.GetResearchName(questCharacteristic.CompletingCondition.TargetWodId);
				return Systems.Get<LocalizationSystem>().Text(questCharacteristic.GetName(), researchName);
			}
			return string.Empty;
		}

		/// <summary>
		/// Uses the same tree-existence check as GetResearchName. The research name fills the first
		/// slot of the description key and the value the second.
		/// </summary>
		private static string GetResearchDescription(QuestCharacteristicWod questCharacteristic, int completingConditionValue)
		{
			ResearchSystem researchSystem = Systems.Get<ResearchSystem>();
			UnlockTreeStructureType lastCharacteristicTreeStructureType = researchSystem.GetTreeStructureType(questCharacteristic.CompletingCondition.TargetWodId);
			ResearchTreeDescription treeDescription = researchSystem.GetTreeDescription(lastCharacteristicTreeStructureType);
			if (treeDescription != null)
			{
				string researchName = researchSystem.GetResearchName(questCharacteristic.CompletingCondition.TargetWodId);
				return LocalizeDescription(questCharacteristic.GetDescription(), researchName, completingConditionValue);
			}
			return string.Empty;
		}

		/// <summary>
		/// No tree-existence check is made here, unlike for names and descriptions.
		/// </summary>
		private static string GetResearchIconId(QuestCharacteristicWod questCharacteristic)
		{
			ResearchSystem researchSystem = Systems.Get<ResearchSystem>();
			return researchSystem.GetResearchIcon(questCharacteristic.CompletingCondition.TargetWodId);
		}

		private static string GetQuestName(string questCharacteristicKey)
		{
			return Systems.Get<LocalizationSystem>().Text(questCharacteristicKey);
		}

		/// <summary>
		/// targetName is itself a key and is localized first. The value is then rendered by
		/// LocalizationSystem.Number, and both fill localizeKey with the name first and the value
		/// second.
		/// </summary>
		private static string LocalizeDescription(string localizeKey, string targetName, int conditionValue)
		{
			string name = Systems.Get<LocalizationSystem>().Text(targetName);
			string localizedConditionValue = Systems.Get<LocalizationSystem>().Number(conditionValue, 0);
			return Systems.Get<LocalizationSystem>().Text(localizeKey, name, localizedConditionValue);
		}

		/// <summary>
		/// The rendered value is the only argument for the key.
		/// </summary>
		private static string LocalizeDescription(string localizeKey, int conditionValue)
		{
			string localizedConditionValue = Systems.Get<LocalizationSystem>().Number(conditionValue, 0);
			return Systems.Get<LocalizationSystem>().Text(localizeKey, localizedConditionValue);
		}

		/// <summary>
		/// Wraps the raw name in the Name affix to build the key, then localizes that key.
		/// </summary>
		private static string LocalizeName(string name)
		{
			return Systems.Get<LocalizationSystem>().Text(Systems.Get<IAffixesHolder>().Affixes.Name.Format(name));
		}

		/// <summary>
		/// The order of checks matters: a string containing both "building" and "resource" takes
		/// the building branch. For example, "x_building" becomes "x_building_visual01_name".
		/// "resource" ids are returned unchanged, and anything else is wrapped in the Icon affix.
		/// </summary>
		private static string GetCustomIconId(string customIcon)
		{
			if (customIcon.Contains("building"))
			{
				return $"{customIcon}_visual01_name";
			}
			if (customIcon.Contains("resource"))
			{
				return customIcon;
			}
			return Systems.Get<IAffixesHolder>().Affixes.Icon.Format(customIcon);
		}
	}
}
