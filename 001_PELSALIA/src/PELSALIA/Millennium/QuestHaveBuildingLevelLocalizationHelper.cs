/*
 * Resolves the icon, name and description for quests that ask for a building at some level. Icon
 * and description first resolve CompletingCondition.TargetWodId as a building characteristic id,
 * then as a building id whose CharacteristicId is looked up. The name comes from a building-level
 * key built from the quest's Name.
 */
using ElroRia.Millenium.Quest.MetaData;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
  public class QuestHaveBuildingLevelLocalizationHelper : IQuestLocalizationHelper
  {
    public string GetIconId(QuestCharacteristicWod questCharacteristic)
    {
      var buildingSystem = Systems.Get<BuildingSystem>();
      var buildingCharacteristicWod = buildingSystem.GetCharacteristicWod_System(questCharacteristic.CompletingCondition.TargetWodId);
      if (buildingCharacteristicWod != null)
        return buildingCharacteristicWod.IconId;
      // Fallback when the id is not a characteristic id: it is treated as a building and that
      // building's characteristic is used. If neither lookup matches, the result is an empty
      // string.
      var buildingWod = buildingSystem.GetBuildingWod(questCharacteristic.CompletingCondition.TargetWodId);
      if (buildingWod != null)
      {
        buildingCharacteristicWod = buildingSystem.GetCharacteristicWod_System(buildingWod.CharacteristicId);
        if (buildingCharacteristicWod != null)
          return buildingCharacteristicWod.IconId;
      }

      return string.Empty;
    }

    public string GetLocalizedName(QuestCharacteristicWod questCharacteristic, int completingConditionValue)
    {
      // Exactly 1 selects key variant 1; any other value, including 0, selects variant 2. For
      // example, 3 formats variant 2 and passes 3 to the text.
      if (completingConditionValue == 1)
        return Systems.Get<LocalizationSystem>().Text(
          Systems.Get<IAffixesHolder>().Affixes.BuildingLevelName.Format(questCharacteristic.Name, 1),
          completingConditionValue);
      return Systems.Get<LocalizationSystem>()
        .Text(Systems.Get<IAffixesHolder>().Affixes.BuildingLevelName.Format(questCharacteristic.Name, 2),
          completingConditionValue);
    }

    public string GetLocalizedDescription(QuestCharacteristicWod questCharacteristic, int completingConditionValue)
    {
      var buildingSystem = Systems.Get<BuildingSystem>();
      var buildingCharacteristicWod = buildingSystem.GetCharacteristicWod_System(questCharacteristic.CompletingCondition.TargetWodId);
      if (buildingCharacteristicWod != null)
        return QuestLocalizationHelper.LocalizeDescription(questCharacteristic.GetDescription(), buildingCharacteristicWod.Names,
          completingConditionValue);
      var buildingWod = buildingSystem.GetBuildingWod(questCharacteristic.CompletingCondition.TargetWodId);
      if (buildingWod != null)
      {
        buildingCharacteristicWod = buildingSystem.GetCharacteristicWod_System(buildingWod.CharacteristicId);
        if (buildingCharacteristicWod != null)
          return QuestLocalizationHelper.LocalizeDescription(questCharacteristic.GetDescription(), buildingCharacteristicWod.Names,
            completingConditionValue);
      }

      // No building matched, so this returns the description key itself, unlocalized and without
      // the building name or count.
      return questCharacteristic.GetDescription();
    }
  }
}
