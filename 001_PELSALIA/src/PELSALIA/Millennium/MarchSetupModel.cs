/*
 * Holds the editable state of a march being set up: units and resources keyed by id, the target,
 * the hero and the march options. Setting a non-null Target also copies its position and id into
 * TargetCoordinates and TargetWorldMapObjectId. Setting it to null leaves those two values
 * unchanged. UnitList and ResourceList turn the dictionaries into Quantity lists.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Worldmap;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// 	The March Setup Model
	/// </summary>
	public class MarchSetupModel : ISendMarchData
	{
		public MarchSetupState State;
		public MarchSetupType MarchSetupType;

		public long UnitSlotsLeft;
		public long MarchCapacity;
		public Dictionary<int, long> Units = new Dictionary<int, long>();
		public Dictionary<int, long> Resources = new Dictionary<int, long>();

		private WorldMapObject _target;

		public MarchType MarchType { get; set; }

		public WorldMapObjectPosition OwningBasePosition { get; set; }

		public WorldMapObjectPosition TargetPosition
		{
			get
			{
				// A new position object is built on each read, and the result is null when there
				// is no target.
				return Target == null ? null : new WorldMapObjectPosition() {ObjectId = Target.Id, Position = Target.Position};
			}
		}

		public WorldMapObject Target
		{
			get { return _target; }
			set
			{
				_target = value;
				if (value != null)
				{
					TargetCoordinates = value.Position;
					TargetWorldMapObjectId = value.Id;
				}
			}
		}

		public long HeroId { get; set; }

		public bool Aggressive { get; set; }

		public int SetUpTimeId { get; set; }

		public long TargetMarchId { get; set; }

		public long TargetWorldMapObjectId { get; set; }

		public ElroRia.Millenium.WorldMap.WorldMapCoordinates TargetCoordinates { get; set; }

		public List<Quantity> UnitList
		{
			get { return GetQuantityList(Units); }
		}

		public List<Quantity> ResourceList
		{
			get { return GetQuantityList(Resources); }
		}

		/// <summary>
		/// Drops entries whose amount is zero or negative. Example: {7: 3, 8: 0} gives a single
		/// Quantity with WodId 7 and Amount 3. A null dictionary gives an empty list.
		/// </summary>
		private List<Quantity> GetQuantityList(Dictionary<int, long> dictionary)
		{
			List<Quantity> list = new List<Quantity>();
			if (dictionary != null)
			{
				foreach (KeyValuePair<int, long> pair in dictionary)
				{
					if (pair.Value > 0)
					{
						list.Add(new Quantity() {WodId = pair.Key, Amount = pair.Value});
					}
				}
			}

			return list;
		}
	}
}
