/*
 * Resolves the icon, name and description for quests that ask for a building. The target id is
 * tried first as a building characteristic id and then as a building id mapped to its
 * characteristic. Icon and description use the matched characteristic, while the name only
 * localizes the quest's own Names key.
 */
using ElroRia.Millenium.Quest.MetaData;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
  public class QuestHaveBuildingLocalizationHelper : IQuestLocalizationHelper
  {
    public string GetIconId(QuestCharacteristicWod questCharacteristic)
    {
      var buildingSystem = Systems.Get<BuildingSystem>();
      var buildingCharacteristicWod = buildingSystem.GetCharacteristicWod_System(questCharacteristic.CompletingCondition.TargetWodId);
      if (buildingCharacteristicWod != null)
        return buildingCharacteristicWod.IconId;
      // Same fallback as the description: the building id leads to its characteristic, otherwise
      // the result is an empty string.
      var buildingWod = buildingSystem.GetBuildingWod(questCharacteristic.CompletingCondition.TargetWodId);
      if (buildingWod != null)
      {
        buildingCharacteristicWod = buildingSystem.GetCharacteristicWod_System(buildingWod.CharacteristicId);
        if (buildingCharacteristicWod != null)
          return buildingCharacteristicWod.IconId;
      }

      return string.Empty;
    }

    /// <summary>
    /// The count is not used, so the name is the same for any completingConditionValue.
    /// </summary>
    public string GetLocalizedName(QuestCharacteristicWod questCharacteristic, int completingConditionValue)
    {
      return Systems.Get<LocalizationSystem>().Text(questCharacteristic.Names);
    }

    public string GetLocalizedDescription(QuestCharacteristicWod questCharacteristic, int completingConditionValue)
    {
      var buildingSystem = Systems.Get<BuildingSystem>();
      var buildingCharacteristicWod = buildingSystem.GetCharacteristicWod_System(questCharacteristic.CompletingCondition.TargetWodId);
      if (buildingCharacteristicWod != null)
        return QuestLocalizationHelper.LocalizeDescription(questCharacteristic.GetDescription(), buildingCharacteristicWod.Names,
          completingConditionValue);
      // Fallback when the id is not a characteristic id. If this also fails, the method returns
      // the raw description key, unlocalized.
      var buildingWod = buildingSystem.GetBuildingWod(questCharacteristic.CompletingCondition.TargetWodId);
      if (buildingWod != null)
      {
        buildingCharacteristicWod = buildingSystem.GetCharacteristicWod_System(buildingWod.CharacteristicId);
        if (buildingCharacteristicWod != null)
          return QuestLocalizationHelper.LocalizeDescription(questCharacteristic.GetDescription(), buildingCharacteristicWod.Names,
            completingConditionValue);
      }

      return questCharacteristic.GetDescription();
    }
  }
}
