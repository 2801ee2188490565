/*
 * Supplies the icon, name and description for quests whose completing condition is starting trap
 * training, treating the condition's target id as a trap.
 */
using ElroRia.Millenium.Quest.MetaData;
using ElroRia.Millenium.Units;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class QuestStartTrainingTrapLocalizationHelper : IQuestLocalizationHelper
    {
        public string GetIconId(QuestCharacteristicWod questCharacteristic)
        {
            // The icon is looked up in UnitsSystem, and an empty string is returned when no unit
            // has the target id.
            return Systems.Get<UnitsSystem>().GetUnitWod(questCharacteristic.CompletingCondition.TargetWodId) != null
                ? Systems.Get<UnitsSystem>().GetIcon(questCharacteristic.CompletingCondition.TargetWodId)
                : string.Empty;
        }

        public string GetLocalizedName(QuestCharacteristicWod questCharacteristic, int completingConditionValue)
        {
            // A temporary Trap record parameter lets the shared resolver return the trap's
            // localized name, or empty if unknown, as the quest name's format argument. The count
            // is not used.
            var recordParameter = new RecordParameterWod() { TargetWodId = questCharacteristic.CompletingCondition.TargetWodId,
                Type = RecordParameterType.Trap };
            return Systems.Get<LocalizationSystem>()
                .Text(questCharacteristic.GetName(), QuestLocalizationHelper.GetTargetNameByRecordParameterType(recordParameter));
        }

        public string GetLocalizedDescription(QuestCharacteristicWod questCharacteristic, int completingConditionValue)
        {
            // The description receives both the trap name and the required count as format
            // arguments.
            var recordParameter = new RecordParameterWod() { TargetWodId = questCharacteristic.CompletingCondition.TargetWodId,
                Type = RecordParameterType.Trap };
            return QuestLocalizationHelper.LocalizeDescription(questCharacteristic.GetDescription(), QuestLocalizationHelper.GetTargetNameByRecordParameterType(recordParameter), completingConditionValue);
        }
    }
}
