/*
 * Holds the inputs for a loot display screen: the looted consumable quantities, an id used to look
 * up what is shown, and whether to show potential loot.
 */
namespace PELSALIA.Millennium {
	using System.Collections.Generic;
	using Com.Elroria.Millennium.Protobuf.Commons;
	using ElroRia.Moonshots.Shared;

	public class LootBaseParameters : ScreenParameters {
		public bool ShowPotentialLoot { get; private set; }
		public List<Quantity> ConsumablesLooted { get; private set; }
		public int WodId { get; private set; }

		/// <summary>
		/// Returns the same instance, so callers can build and pass it in one expression, as in new
		/// LootBaseParameters().Set(...).
		/// </summary>
		public LootBaseParameters Set(List<Quantity> consumablesLooted, int wodId, bool showPotentialLoot = false) {
			ConsumablesLooted = consumablesLooted;
			WodId = wodId;
			ShowPotentialLoot = showPotentialLoot;
			return this;
		}
	}
}
