/*
 * Serializable widget parameters naming a combat asset; Set allows chained assignment of the id.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	[System.Serializable]
	public class CombatAssetEntryParameters : WidgetParameters
	{
		public int	CombatAssetWodId;
		public bool ShowText;

		public CombatAssetEntryParameters Set(int combatAssetWodId)
		{
			CombatAssetWodId = combatAssetWodId;
			return this;
		}
	}
}
