/*
 * Waits for a world map object's view to exist in the scene. Each tick finds the object by tile
 * id, falling back to object id, and checks that it carries the expected object id. It then looks
 * up the view at that object's tile through the cached visualizer. The task returns Success once
 * the view exists, Running while it is missing, and Failure when the object or the visualizer is
 * absent.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Action = BehaviorDesigner.Runtime.Tasks.Action;
using SharedVariable = BehaviorDesigner.Runtime.SharedVariable;

namespace PELSALIA.Millennium.Behaviors.Actions.WorldMap
{
    [TaskCategory("WorldMap/WorldObjects")]
    [TaskDescription("Waits until the model of a given object Id in the given location is loaded. Fails if the object is not found, running when the object is found but model is not present. Succeeds when object and model are present.")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}WorldMap.png")]
    public class WaitUntilModelIsLoaded : Action
    {
        public SharedInt InputTileId;
        public SharedLong InputWorldMapObjectId;

        private WorldMapSystem _worldMapSystem;
        /// <summary>
        /// Found by a scene search on start only while unset, then reused. If the scene has none,
        /// every tick fails.
        /// </summary>
        private WorldMapVisualizer _worldMapVisualizer;

        public override void OnAwake()
        {
            _worldMapSystem = Systems.Get<WorldMapSystem>();
        }

        public override void OnStart()
        {
            if (_worldMapVisualizer == null)
            {
                _worldMapVisualizer = Object.FindObjectOfType<WorldMapVisualizer>();
            }
        }

        public override TaskStatus OnUpdate()
        {
            var desiredWorldMapObject = GetDesiredWorldMapObject();

            // The tile lookup wins whenever it finds anything. If the tile holds a different
            // object, this id check fails the task without trying the id lookup.
            if (_worldMapVisualizer != null && desiredWorldMapObject != null && desiredWorldMapObject.Id == InputWorldMapObjectId.Value)
            {
                int tileIndex = _worldMapSystem.GetTileIndex((WorldMapCoordinates)desiredWorldMapObject.Position);
                WorldMapObjectView worldMapObjectView = _worldMapVisualizer.GetWorldMapObjectView(tileIndex);
                // Stays Running until a view with a GameObject exists at the object's tile, so the
                // tree keeps polling while the model loads.
                return worldMapObjectView != null && worldMapObjectView.gameObject != null
                    ? TaskStatus.Success
                    : TaskStatus.Running;
            }

            return TaskStatus.Failure;
        }

        private Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject GetDesiredWorldMapObject()
        {
            // The id lookup runs only when the tile lookup returns nothing.
            var worldMapObject = _worldMapSystem.GetWorldMapObjectByTileId(InputTileId.Value);
            if (worldMapObject == null)
            {
                worldMapObject = _worldMapSystem.GetObjectById(InputWorldMapObjectId.Value);
            }

            return worldMapObject;
        }
    }
}
