/*
 * Holds a region id and a tile position, stored both as integers and as floats. It converts to and
 * from the protobuf WorldMapPosition and WorldMapFloatPosition messages and to Unity's Vector2.
 * Setting an int axis overwrites the float with that whole value. Setting a float axis also stores
 * its truncation toward zero in the int. Equality and hashing use only the region and int fields,
 * so coordinates that differ only in fractions compare equal.
 */
using UnityEngine;

using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.WorldMap
{

	[System.Serializable]
	public class WorldMapCoordinates
	{
		/// <summary>
		/// Used only by GetHashCode to pack region, y and x into one int; AreValid checks bounds
		/// against the live map system instead.
		/// </summary>
		public const int MAX_REGION_WIDTH = 768;
		public const int MAX_REGION_HEIGHT = 768;

		private int _regionId;
		private int _x;
		private int _y;
		private float _xFloat;
		private float _yFloat;

		public WorldMapCoordinates( int regionId, int x, int z )
		{
			_regionId = regionId;
			X = x;
			Y = z;
		}

		public WorldMapCoordinates( int regionId, float x, float z )
		{
			_regionId = regionId;
			XFloat = x;
			YFloat = z;
		}

		public int RegionId
		{
			get { return _regionId; }
			set { _regionId = value; }
		}

		public int X
		{
			get { return _x; }
			set { _x = value;
				_xFloat = value;
			}
		}

		public int Y
		{
			get { return _y; }
			set { _y = value;
				_yFloat = value;
			}
		}

		public float XFloat
		{
			get { return _xFloat; }
			set { _x = FloatToInt( value );
				_xFloat = value;
			}
		}

		public float YFloat
		{
			get { return _yFloat; }
			set { _y = FloatToInt( value );
				_yFloat = value;
			}
		}

		/// <summary>
		/// Truncates toward zero: 2.7 gives 2 and -2.7 gives -2, where a plain floor would give -3.
		/// </summary>
		static private int FloatToInt( float value )
		{
			return value > 0.0f
				? Mathf.FloorToInt( value )
				: Mathf.CeilToInt( value );
		}

		public override bool Equals( object obj )
		{
			// The as cast turns any object of another type into null, which the operator then
			// compares as unequal to this instance.
			return this == obj as WorldMapCoordinates;
		}

		public static bool operator ==( WorldMapCoordinates coordinates1, WorldMapCoordinates coordinates2 )
		{
			// If both are null, or both are same instance, return true.
			if( ReferenceEquals( coordinates1, coordinates2 ) )
			{
				return true;
			}

			// If one is null, but not both, return false.
			if( ( (object)coordinates1 == null ) || ( (object)coordinates2 == null ) )
			{
				return false;
			}

			// Return true if the fields match:
			return coordinates1._regionId == coordinates2._regionId && coordinates1._x == coordinates2._x && coordinates1._y == coordinates2._y;
		}

		public static bool operator !=( WorldMapCoordinates coordinates1, WorldMapCoordinates coordinates2 )
		{
			return !( coordinates1 == coordinates2 );
		}

		public override int GetHashCode()
		{
			// Example: region 1, x 5, y 2 gives 589824 + 1536 + 5 = 591365.
			return _regionId*MAX_REGION_WIDTH*MAX_REGION_HEIGHT + _y*MAX_REGION_HEIGHT + _x;
		}

		public static explicit operator Vector2(WorldMapCoordinates coordinates)
		{
			return new Vector2
			{
				x = coordinates.XFloat,
				y = coordinates.YFloat
			};
		}

		public static implicit operator WorldMapCoordinates( WorldMapPosition position )
		{
			return new WorldMapCoordinates( position.RegionId, position.TilePosition.X, position.TilePosition.Y );
		}

		/// <summary>
		/// Only the int fields are copied, so any fractional part is lost in this conversion.
		/// </summary>
		public static implicit operator WorldMapPosition( WorldMapCoordinates coordinates )
		{
			return new WorldMapPosition
			{
				RegionId = coordinates.RegionId,
				TilePosition = new TilePosition
				{
					X = coordinates.X,
					Y = coordinates.Y
				}
			};
		}
		
		/// <summary>
		/// Keeps the fractions; the int fields are filled by truncation through the float
		/// constructor.
		/// </summary>
		public static implicit operator WorldMapCoordinates( WorldMapFloatPosition position )
		{
			return new WorldMapCoordinates( position.RegionId, position.TileFloatPosition.X, position.TileFloatPosition.Y );
		}

		public static implicit operator WorldMapFloatPosition( WorldMapCoordinates coordinates )
		{
			return new WorldMapFloatPosition
			{
				RegionId = coordinates.RegionId,
				TileFloatPosition = new TileFloatPosition
				{
					X = coordinates.XFloat,
					Y = coordinates.YFloat
				}
			};
		}

		public bool AreValid()
		{
			// Bounds come from the system at call time, so the result depends on the map currently
			// loaded.
			WorldMapSystem worldMapSystem = Systems.Get<WorldMapSystem>();
			int regionsCount = worldMapSystem.RegionsX * worldMapSystem.RegionsY;
			bool valid = RegionId >= 0 && RegionId < regionsCount;
			if( X < 0 || X >= worldMapSystem.RegionWidth )
			{
				valid = false;
			}

			if( Y < 0 || Y >= worldMapSystem.RegionHeight )
			{
				valid = false;
			}

			return valid;
		}

		public string DisplayString
		{
			get
			{
				return Systems.Get<WorldMapSystem>().WorldMapHelper.GetCoordinatesString(this);
			}
		}
	}
}
