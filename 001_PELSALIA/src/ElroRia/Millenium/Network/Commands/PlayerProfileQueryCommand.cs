/*
 * Fetches a player's profile by id and turns the reply into a PlayerProfileData for listeners. The
 * hero, alliance and base position parts of the reply are read only when present. When a part is
 * absent, fixed defaults take its place, so consumers see 0, an empty string or null instead of a
 * missing object. The hero's level is not read directly but derived from its level metadata id
 * through HeroSystem. Errors open the error dialog and throw.
 */
using Com.Elroria.Millennium.Protobuf.Player;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Millenium.Hero;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.WorldMap;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
	public class PlayerProfileQueryCommand : ClientServerCommand<PlayerProfileQueryRequest, PlayerProfileQueryResponse>
	{
		public PlayerProfileQueryCommand(long playerId) : base((int)GameCommands.PlayerProfileQuery)
		{
			this.Request.PlayerId = playerId;
		}

		public override void ProcessResponse(PlayerProfileQueryResponse response)
		{
			if (response.Error == null)
			{
				List<IValueStat> result = response.ProfileStats.ToValueStatList();

				// Defaults used when the reply has no hero: level 0, empty name and visual 0.
				int heroLevel = 0;
				string heroName = string.Empty;
				int heroVisualId = 0;
				if (response.Hero != null)
				{
					heroLevel = Systems.Get<HeroSystem>().GetHeroLevelFromLevelWodId(response.Hero.LevelWodId);
					heroName = response.Hero.Name;
					heroVisualId = response.Hero.VisualWodId;
				}

				// A reply with no alliance leaves allianceId 0 and an empty alliance name.
				long allianceId = 0;
				string allianceName = string.Empty;
				int allianceVisualId = 0;
				if (response.Alliance != null)
				{
					allianceId = response.Alliance.AllianceId;
					allianceName = response.Alliance.AllianceName;
					allianceVisualId = response.Alliance.AllianceSymbolWodId;
				}

				// Stays null when the reply has no base position, so readers of BaseCoordiantes
				// must handle null.
				WorldMapCoordinates baseCoordinates = null;
				if (response.BasePosition != null)
				{
					baseCoordinates = response.BasePosition;
				}

				// Might, Kills, Loyalty, Status and EquippedEquipment are copied straight from the
				// reply, with no defaults applied.
				var playerProfile = new PlayerProfileData()
				{
					PlayerId = response.Player.Id,
					Name = response.Player.Name,
					VisualWodId = response.VisualWodId,
					Status = response.Status,
					Might = response.Might,
					Kills = response.Kills,
					Loyalty = response.Loyalty,
					ProfileStats = result,
					HeroVisualId = heroVisualId,
					HeroName = heroName,
					HeroLevel = heroLevel,
					AllianceId = allianceId,
					AllianceName = allianceName,
					AllianceVisualId = allianceVisualId,
					BaseCoordiantes = baseCoordinates,
					EquippedEquipment = response.EquippedEquipment
				};

				EventsManager.SendEvent(new PlayerProfileQueryReceivedEvent().Set(playerProfile));
			}
			else
			{
				CommandsUtils.OpenErrorDialog(response.Error);
				throw new CommandException(response.Error, MessageId);
			}
		}

		public override void ProcessMockResponse()
		{
		}
	}
}
