/*
 * Screen parameters for vein loot: the looted quantities, a LevelAndQualityWodId value and whether
 * to show potential loot. Set fills all three and returns this for chaining. The list is stored as
 * passed, not copied.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class VeinLootParameters : ScreenParameters
	{
		public bool ShowPotentialLoot { get; private set; }

		public List<Quantity> ConsumablesLooted { get; private set; }

		public int LevelAndQualityWodId { get; private set; }

		public VeinLootParameters Set(List<Quantity> consumablesLooted, int levelAndQualityWodId,
			bool showPotentialLoot = false)
		{
			ConsumablesLooted = consumablesLooted;
			LevelAndQualityWodId = levelAndQualityWodId;
			ShowPotentialLoot = showPotentialLoot;
			return this;
		}
	}
}
