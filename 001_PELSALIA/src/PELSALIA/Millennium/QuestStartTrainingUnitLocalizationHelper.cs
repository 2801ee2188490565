/*
 * Supplies the icon, name and description for quests whose completing condition is starting unit
 * training, treating the condition's target id as a unit.
 */
using ElroRia.Millenium.Quest.MetaData;
using ElroRia.Millenium.Units;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class QuestStartTrainingUnitLocalizationHelper: IQuestLocalizationHelper
    {
        public string GetIconId(QuestCharacteristicWod questCharacteristic)
        {
            // Returns the unit's icon from UnitsSystem, or an empty string when no unit has that
            // target id.
            return Systems.Get<UnitsSystem>().GetUnitWod(questCharacteristic.CompletingCondition.TargetWodId) != null
                ? Systems.Get<UnitsSystem>().GetIcon(questCharacteristic.CompletingCondition.TargetWodId)
                : string.Empty;
        }

        public string GetLocalizedName(QuestCharacteristicWod questCharacteristic, int completingConditionValue)
        {
            // A temporary Unit record parameter lets the shared resolver return the unit's
            // localized name, or empty if unknown, as the quest name's format argument.
            // completingConditionValue is ignored.
            var recordParameter = new RecordParameterWod()
            {
                TargetWodId = questCharacteristic.CompletingCondition.TargetWodId,
                Type = RecordParameterType.Unit
            };

            return Systems.Get<LocalizationSystem>().Text(questCharacteristic.GetName(),
                QuestLocalizationHelper.GetTargetNameByRecordParameterType(recordParameter));
        }

        public string GetLocalizedDescription(QuestCharacteristicWod questCharacteristic, int completingConditionValue)
        {
            // The description receives both the unit name and the required count as format
            // arguments.
            var recordParameter = new RecordParameterWod() { TargetWodId = questCharacteristic.CompletingCondition.TargetWodId,
                Type = RecordParameterType.Unit };
            return QuestLocalizationHelper.LocalizeDescription(questCharacteristic.GetDescription(), QuestLocalizationHelper.GetTargetNameByRecordParameterType(recordParameter), completingConditionValue);
        }
    }
}
