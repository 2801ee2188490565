/*
 * Stat cheat command that maps the possessed-stat id of every resource, plus hard currency and
 * VIP, to 5e9 and sends them in one StatCheatCommand.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Network.Commands;
using ElroRia.Millennium.Stats;

namespace PELSALIA.Millennium
{

	public class ScriptableStatCheatCommand : ScriptableCommand
	{
		private const long CHEAT_RICH_AMOUNT = 5000000000L;

		public override global::ElroRia.Moonshots.CoreNetwork.IClientServerCommand GetCommand()
		{
			Dictionary<long, double> statValues = new Dictionary<long, double>();
			MillenniumStatsSystem millenniumStatsSystem = global::ElroRia.Moonshots.Shared.Systems.Get<MillenniumStatsSystem>();
			for (int i = 0; i < millenniumStatsSystem.Resources.Count; i++)
			{
				// Entries are keyed by stat id, so if two stats share an id, the last write wins.
				statValues[millenniumStatsSystem.Resources[i].PossessedStat.Id] = 5.0E+09;
			}
			statValues[millenniumStatsSystem.HardCurrency.PossessedStat.Id] = 5.0E+09;
			statValues[millenniumStatsSystem.Vip.PossessedStat.Id] = 5.0E+09;
			return new StatCheatCommand(statValues);
		}
	}
}
