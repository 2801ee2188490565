/*
 * Behaviour-tree action that resolves a world map object, either by tile id or by object id, and
 * outputs the on-screen transform used to highlight it. The world map system is cached once at
 * awake and the visualizer is looked up at start. Each update walks from object to tile index to
 * view to transform, and fails if any link in that chain is missing.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions.WorldMap
{
	/// <summary>
	/// Finds the world map object and saves a reference to its transform, represented by a WorldMapSlot.
	/// </summary>
	[TaskCategory("WorldMap/WorldObjects")]
	[TaskDescription("Finds a world map object by a given Id or position and returns its transform. Fails if not found")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}FindInPage.png")]
	public class FindWorldMapObjectOnScreenTask : Action
	{
		[Tooltip("Id of the object to highlight, use this by default")]
		public SharedLong InputWorldMapObjectId;

		[Tooltip("Tile Id to use when Id of the object is not enough (e.g. Spaceports)")]
		public SharedInt InputWorldMapTileId;

		[Tooltip("Indicates if we should use the tileId or the world map object id")]
		public bool InputUseTileId;

		public SharedTransform OutputTransformToHighlight;

		private WorldMapSystem _worldMapSystem;
		private WorldMapVisualizer _worldMapVisualizer;

		public override void OnAwake()
		{
			_worldMapSystem = Systems.Get<WorldMapSystem>();
		}

		public override void OnStart()
		{
			// The scene is only searched when no visualizer is cached; a destroyed visualizer
			// compares equal to null under Unity, so it is found again on the next start.
			if (_worldMapVisualizer == null)
			{
				_worldMapVisualizer = UnityEngine.Object.FindObjectOfType<WorldMapVisualizer>();
			}
		}

		public override TaskStatus OnUpdate()
		{
			var desiredWorldMapObject = GetDesiredWorldMapObject();

			if (_worldMapVisualizer != null && desiredWorldMapObject != null)
			{
				var tileIndex = _worldMapSystem.GetTileIndex(desiredWorldMapObject.Position);
				var wmo = _worldMapVisualizer.GetWorldMapObjectView(tileIndex);

				if (wmo != null)
				{
					var visual = wmo.GetTransformToHighlight();

					if (visual != null)
					{
						// The output is written only on success, so a Failure leaves whatever
						// value an earlier run put there.
						OutputTransformToHighlight.SetValue(visual);

						return TaskStatus.Success;
					}
				}
			}

			return TaskStatus.Failure;
		}

		private WorldMapObject GetDesiredWorldMapObject()
		{
			// InputUseTileId decides which lookup runs; the other input is ignored entirely.
			if (InputUseTileId)
			{
				return _worldMapSystem.GetWorldMapObjectByTileId(InputWorldMapTileId.Value);
			}

			return _worldMapSystem.GetObjectById(InputWorldMapObjectId.Value);
		}
	}
}
