/*
 * Resolves the icon, name and description for quests keyed on a historical stat record, branching
 * on the record parameter's type. Unit and Trap targets get icons and target names from their
 * systems. A CustomLocalisationString containing the daily-quest marker swaps in the unit or trap
 * class name instead. When no record parameter is found, icon and name are empty and the
 * description is the raw Name.
 */
using ElroRia.Millenium.Quest.MetaData;
using ElroRia.Millenium.Units;
using ElroRia.Millenium.Units.Metadata;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
  public class QuestHaveHistoricalStatLocalizationHelper : IQuestLocalizationHelper
  {
    /// <summary>
    /// Matched as a case-sensitive substring of CustomLocalisationString, so "x_dailyquest_kill"
    /// qualifies but "DailyQuest" does not.
    /// </summary>
    private const string DAILYQUEST_IDENTIFIER = "dailyquest";

    public string GetIconId(QuestCharacteristicWod questCharacteristic)
    {
      if (QuestLocalizationHelper.TryGetRecordParameterWod(questCharacteristic, out var recordParameterWod))
        switch (recordParameterWod.Type)
        {
          case RecordParameterType.Unit:
            // The icon is requested only when the unit exists; an unknown id gives an empty
            // string.
            return Systems.Get<UnitsSystem>().GetUnitWod(recordParameterWod.TargetWodId) != null
              ? Systems.Get<UnitsSystem>().GetIcon(recordParameterWod.TargetWodId)
              : string.Empty;
          case RecordParameterType.WorldMapObject:
            return string.Empty;
          case RecordParameterType.Trap:
            return Systems.Get<TrapsSystem>().GetUnitWod(recordParameterWod.TargetWodId) != null
              ? Systems.Get<TrapsSystem>().GetIcon(recordParameterWod.TargetWodId)
              : string.Empty;
          case RecordParameterType.MainBaseStat:
            return string.Empty;
          case RecordParameterType.None:
            return string.Empty;
        }

      return string.Empty;
    }

    public string GetLocalizedName(QuestCharacteristicWod questCharacteristic, int completingConditionValue)
    {
      if (QuestLocalizationHelper.TryGetRecordParameterWod(questCharacteristic, out var recordParameterWod))
      {
        // Only these three types put a target name into the name text. WorldMapObject and None
        // fall through to the plain quest name below.
        if (recordParameterWod.Type == RecordParameterType.Unit || recordParameterWod.Type == RecordParameterType.Trap ||
            recordParameterWod.Type == RecordParameterType.MainBaseStat)
        {
          if (HasDailyQuestCustomLocalization(questCharacteristic))
          {
            // Daily-quest keys use the class name for units and traps, while MainBaseStat gets the
            // same target name as the non-daily path.
            var targetName = DailyQuestExceptions(recordParameterWod);
            return Systems.Get<LocalizationSystem>().Text(questCharacteristic.GetName(), targetName);
          }

          var targetNameByRecordParameterType = QuestLocalizationHelper.GetTargetNameByRecordParameterType(recordParameterWod);
          return Systems.Get<LocalizationSystem>().Text(questCharacteristic.GetName(), targetNameByRecordParameterType);
        }

        return QuestLocalizationHelper.GetQuestName(questCharacteristic.GetName());
      }

      return string.Empty;
    }

    public string GetLocalizedDescription(QuestCharacteristicWod questCharacteristic, int completingConditionValue)
    {
      if (QuestLocalizationHelper.TryGetRecordParameterWod(questCharacteristic, out var recordParameterWod))
      {
        // Without a custom string, the target name is left out and only the count is filled in.
        if (!string.IsNullOrEmpty(questCharacteristic.CustomLocalisationString))
        {
          if (HasDailyQuestCustomLocalization(questCharacteristic))
          {
            var targetName = DailyQuestExceptions(recordParameterWod);
            return QuestLocalizationHelper.LocalizeDescription(questCharacteristic.GetDescription(), targetName,
              completingConditionValue);
          }

          return QuestLocalizationHelper.LocalizeDescription(questCharacteristic.GetDescription(),
            QuestLocalizationHelper.GetTargetNameByRecordParameterType(recordParameterWod), completingConditionValue);
        }

        return QuestLocalizationHelper.LocalizeDescription(questCharacteristic.GetDescription(), completingConditionValue);
      }

      // No record parameter, so this returns the Name field itself, not a localized string.
      return questCharacteristic.Name;
    }

    /// <summary>
    /// Maps a unit or trap target to the class name of its TargetClassWodId, or to an empty string
    /// when the id is unknown. Other types use the regular target name.
    /// </summary>
    private static string DailyQuestExceptions(RecordParameterWod recordParameter)
    {
      switch (recordParameter.Type)
      {
        case RecordParameterType.Unit:
          var unitWod = Systems.Get<UnitsSystem>().GetUnitWod(recordParameter.TargetWodId);
          return unitWod != null ? Systems.Get<UnitsSystem>().GetClassNameById(unitWod.TargetClassWodId) : string.Empty;
        case RecordParameterType.Trap:
          var trapWod = Systems.Get<TrapsSystem>().GetUnitWod(recordParameter.TargetWodId);
          return trapWod != null ? Systems.Get<TrapsSystem>().GetClassNameById(trapWod.TargetClassWodId) : string.Empty;
        default:
          return QuestLocalizationHelper.GetTargetNameByRecordParameterType(recordParameter);
      }
    }

    private bool HasDailyQuestCustomLocalization(QuestCharacteristicWod questCharacteristic)
    {
      return !string.IsNullOrEmpty(questCharacteristic.CustomLocalisationString) &&
             questCharacteristic.CustomLocalisationString.Contains(DAILYQUEST_IDENTIFIER);
    }
  }
}
