/*
 * Fetches the full hero state from the server. On success it stores the returned skills in the
 * HeroSystem and then sends events for stats, the hero (with skills and stats) and equipment. On
 * failure it shows an error dialog and throws the error.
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
using ElroRia.Moonshots.Millenium.Events;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
    /// <summary>
    /// Queries all hero information from the server
    /// </summary>
    public class HeroQueryCommand : ClientServerCommand<HeroQueryRequest, HeroQueryResponse>
    {
        /// <summary>
        /// The request carries no fields, so the server decides what to return.
        /// </summary>
        public HeroQueryCommand() : base((int)GameCommands.HeroQuery)
        {
        }

        public override void ProcessResponse(HeroQueryResponse response)
        {
            if (response.Error == null)
            {
                // The skills are stored first, so the HeroUpdatedEvent two lines below reads the
                // skills from this response.
                Systems.Get<HeroSystem>().UpdateHeroSkills(response.Skills);
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
                // Unlike the other hero commands, this one passes the converted stat list as the
                // third argument instead of null. StatList is converted a second time here.
                EventsManager.SendEvent(new HeroUpdatedEvent().Set(response.Hero, Systems.Get<HeroSystem>().HeroSkills, response.StatList.ToValueStatList()));
                EventsManager.SendEvent(new ServerHeroEquipmentUpdatedEvent().Set(response.EquipmentIdList));
            }
            else
            {
                // The dialog is shown before the throw, because nothing after the throw runs.
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
