/*
 * Scouting module types and a target-name key for one scenario. GetScoutingConfiguration returns
 * the first entry whose ScenarioType matches.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Config
{
    [System.Serializable]
    public class ScoutingModulesConfiguration
    {
        public string Name;
        public ScenarioType ScenarioType;
        public List<ScoutingListModuleType> Modules;
        public LocalizationKey TargetNameLocId;
    }
}
