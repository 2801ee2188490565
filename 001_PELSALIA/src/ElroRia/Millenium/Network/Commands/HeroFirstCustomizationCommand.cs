/*
 * Sends the first name and visual chosen for the player's hero. On success it sends stats, stores
 * the returned skills in the HeroSystem and then raises a hero update. On failure it opens an
 * error dialog and then throws the error as a CommandException.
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
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
    /// <summary>
    /// Sends a request to the server to setup a name+visual for the player's hero
    /// Called only once in a player's lifetime
    /// </summary>
    public class HeroFirstCustomizationCommand : ClientServerCommand<HeroFirstCustomizationRequest, HeroFirstCustomizationResponse>
    {
        /// <summary>
        /// Only the name and the visual id are sent. Unlike the later customization commands, no
        /// consumable or purchase flag is included.
        /// </summary>
        public HeroFirstCustomizationCommand(int visualWodId, string heroName) : base((int)GameCommands.HeroFirstCustomization)
        {
            Request.Name = heroName;
            Request.VisualWodId = visualWodId;
        }

        public override void ProcessResponse(HeroFirstCustomizationResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
                // The skills are stored before the next line, so HeroUpdatedEvent reads the skills
                // this response just returned.
                Systems.Get<HeroSystem>().UpdateHeroSkills(response.Skills);
                EventsManager.SendEvent(new HeroUpdatedEvent().Set(response.Hero, Systems.Get<HeroSystem>().HeroSkills, null));
            }
            else
            {
                // The dialog opens before the throw, because the throw ends the method and nothing
                // after it would run.
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
