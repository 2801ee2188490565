/*
 * Asks the server to raise one hero skill, identified by its characteristic id. On success it
 * writes the new skill level into the HeroSystem, then sends stats and hero updates and a
 * completion event. On failure it shows an error dialog and throws the error as a
 * CommandException.
 */
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Millennium.Stats;
using Com.Elroria.Millennium.Protobuf.Hero;
using Com.Elroria.Millennium.Protobuf.Misc;
using ElroRia.Millenium.Hero;
using ElroRia.Millenium.Hero.Events;
using ElroRia.Millenium.Network.Utils;
using Assets.ElroRia.Millenium.Scripts.Hero.Events;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
    /// <summary>
    /// Sends a request to the server to upgrade a hero skill by 1 level
    /// </summary>
    public class HeroSkillUpgradeCommand : ClientServerCommand<HeroSkillUpgradeRequest, HeroSkillUpgradeResponse>
    {
        /// <summary>
        /// Only the characteristic id is sent. The server decides the resulting level and returns
        /// it as response.Skill.
        /// </summary>
        public HeroSkillUpgradeCommand(int characteristicWodId) : base((int)GameCommands.HeroSkillUpgrade)
        {
            Request.CharacteristicWodId = characteristicWodId;
        }

        public override void ProcessResponse(HeroSkillUpgradeResponse response)
        {
            if (response.Error == null)
            {
                // Only this one skill is updated in the HeroSystem, unlike UpdateHeroSkills, which
                // takes the whole list. It runs before HeroUpdatedEvent so that event sees the new
                // level.
                Systems.Get<HeroSystem>().UpdateHeroSkillLevel(response.Skill);
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
                // Null is passed for the hero, so only the skill list is supplied.
                EventsManager.SendEvent(new HeroUpdatedEvent().Set(null, Systems.Get<HeroSystem>().HeroSkills, null));
            }
            else
            {
                // The dialog comes before the throw, since the throw ends the method.
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }

            EventsManager.SendEvent(new HeroSkillUpgradeCompletedEvent().Set(response.Error));
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
