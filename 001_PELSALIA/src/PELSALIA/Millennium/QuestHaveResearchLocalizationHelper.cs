/*
 * Resolves the icon, name and description for quests that ask for a research, keyed by
 * CompletingCondition.TargetWodId. The icon comes straight from the research system. Name and
 * description are produced only when a tree description exists for the research's tree structure
 * type, and are empty otherwise.
 */
using ElroRia.Millenium.Quest.MetaData;
using ElroRia.Millenium.Research;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
  public class QuestHaveResearchLocalizationHelper : IQuestLocalizationHelper
  {
    public string GetIconId(QuestCharacteristicWod questCharacteristic)
    {
      var researchSystem = Systems.Get<ResearchSystem>();

      return researchSystem.GetResearchIcon(questCharacteristic.CompletingCondition.TargetWodId);
    }

    public string GetLocalizedName(QuestCharacteristicWod questCharacteristic, int completingConditionValue)
    {
      var researchSystem = Systems.Get<ResearchSystem>();
      // The tree description is only checked for null; its content never reaches the text.
      var treeStructureType = researchSystem.GetTreeStructureType(questCharacteristic.CompletingCondition.TargetWodId);
      var treeDescription = researchSystem.GetTreeDescription(treeStructureType);
      if (treeDescription != null)
      {
        var researchName = researchSystem.GetResearchName(questCharacteristic.CompletingCondition.TargetWodId);
        // The quest's name key is filled with the research name, and completingConditionValue is
        // not used here.
        return Systems.Get<LocalizationSystem>().Text(questCharacteristic.GetName(), researchName);
      }

      return string.Empty;
    }

    public string GetLocalizedDescription(QuestCharacteristicWod questCharacteristic, int completingConditionValue)
    {
      var researchSystem = Systems.Get<ResearchSystem>();
      var treeStructureType = researchSystem.GetTreeStructureType(questCharacteristic.CompletingCondition.TargetWodId);
      var treeDescription = researchSystem.GetTreeDescription(treeStructureType);
      if (treeDescription != null)
      {
        var researchName = researchSystem.GetResearchName(questCharacteristic.CompletingCondition.TargetWodId);
        return QuestLocalizationHelper.LocalizeDescription(questCharacteristic.GetDescription(), researchName, completingConditionValue);
      }

      return string.Empty;
    }
  }
}
