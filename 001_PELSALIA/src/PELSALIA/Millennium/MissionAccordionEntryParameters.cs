/*
 * Carries the mission data, the accordion's expanded flag and the button localization key for one
 * mission entry; DailyMissionScreen creates them collapsed.
 */
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Missions; 

namespace PELSALIA.Millennium
{
    public class MissionAccordionEntryParameters : WidgetParameters, IListEntryAccordionParameters
    {
        public MissionData MissionData { get; set; }
        public bool ShowAccordionContent { get; set; }
        public LocalizationKey ButtonLocalizationKey { get; set; }
    }
}
