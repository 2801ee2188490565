/*
 * Resolves the name and description for quests that ask for a stat value, looked up by
 * CompletingCondition.TargetWodId; these quests never get an icon.
 */
using ElroRia.Millenium.Quest.MetaData;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
  public class QuestHaveStatLocalizationHelper : IQuestLocalizationHelper
  {
    public string GetIconId(QuestCharacteristicWod questCharacteristic)
    {
      return string.Empty;
    }

    public string GetLocalizedName(QuestCharacteristicWod questCharacteristic, int completingConditionValue)
    {
      // Uses Names directly, so CustomLocalisationString has no effect on the name. An unknown
      // stat returns the unlocalized Names key.
      var statWodById = Systems.Get<MillenniumStatsSystem>().GetStatWodById(questCharacteristic.CompletingCondition.TargetWodId);
      if (statWodById != null)
        return Systems.Get<LocalizationSystem>().Text(questCharacteristic.Names,
          QuestLocalizationHelper.LocalizeName(statWodById.Name));
      return questCharacteristic.Names;
    }

    public string GetLocalizedDescription(QuestCharacteristicWod questCharacteristic, int completingConditionValue)
    {
      var statWodById = Systems.Get<MillenniumStatsSystem>().GetStatWodById(questCharacteristic.CompletingCondition.TargetWodId);
      if (statWodById != null)
      {
        // The localized stat name goes into the text only when a custom string is set; otherwise
        // just the count is filled in. An unknown stat returns the raw Name.
        if (!string.IsNullOrEmpty(questCharacteristic.CustomLocalisationString))
          return QuestLocalizationHelper.LocalizeDescription(questCharacteristic.GetDescription(), QuestLocalizationHelper.LocalizeName(statWodById.Name), completingConditionValue);
        return QuestLocalizationHelper.LocalizeDescription(questCharacteristic.GetDescription(), completingConditionValue);
      }

      return questCharacteristic.Name;
    }
  }
}
