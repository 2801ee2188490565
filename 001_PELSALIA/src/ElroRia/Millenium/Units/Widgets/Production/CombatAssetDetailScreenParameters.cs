/*
 * Carries the parameters for the combat asset detail screen. Its chained setters each return the
 * same instance.
 */
namespace ElroRia.Millenium.Units.Widgets.Production {
	using ElroRia.Moonshots.Shared;

	public class CombatAssetDetailScreenParameters : ScreenParameters {
		/// <summary>
		/// Destroyable stays true unless SetDestroyable changes it.
		/// </summary>
		public CombatAssetDetailScreenParameters() {
			Destroyable = true;
		}
        
		public int UnitId { get; private set; }

		public long UnitReviveCount { get; private set; }
		public long UnitReviveTotalCount { get; private set; }

		public bool Destroyable { get; private set; }

		public CombatAssetDetailScreenParameters Set(int unitId,
		                                             long unitReviveCount= 1L, long unitReviveTotalCount= 0L) {
			UnitId = unitId;
			UnitReviveCount = unitReviveCount;
			UnitReviveTotalCount = unitReviveTotalCount;
			return this;
		}
        
		public CombatAssetDetailScreenParameters SetDestroyable(bool destroyable)
		{
			Destroyable = destroyable;
			return this;
		}
	}
}
