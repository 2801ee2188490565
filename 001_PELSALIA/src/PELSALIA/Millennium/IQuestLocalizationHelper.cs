/*
 * Derives an icon id, localized name and localized description from a quest characteristic; name
 * and description also take the completing condition value.
 */
using ElroRia.Millenium.Quest.MetaData;

namespace PELSALIA.Millennium
{
    public interface IQuestLocalizationHelper
    {
        string GetIconId(QuestCharacteristicWod questCharacteristic);
        string GetLocalizedName(QuestCharacteristicWod questCharacteristic, int completingConditionValue);
        string GetLocalizedDescription(QuestCharacteristicWod questCharacteristic, int completingConditionValue);
    }
}
