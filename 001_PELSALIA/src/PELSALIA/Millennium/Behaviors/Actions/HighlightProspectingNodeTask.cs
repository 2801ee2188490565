/*
 * Finds a revealed prospecting item of the configured type and highlights its marker on the world
 * map. OnUpdate takes the first candidate from GetBestNode, optionally sends a camera-follow event
 * to it, then searches the scan-grid markers for one at the same coordinates and sends a hint-less
 * highlight for it. Systems come from OnAwake, so it must run before OnUpdate.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using PELSALIA.Millennium.WorldMap.Prospecting;
using ElroRia.Millenium.Prospecting;
using ElroRia.Millenium.Prospecting.RevealedItemList;
using ElroRia.Millenium.Scripts.WorldMap.Prospecting;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

namespace PELSALIA.Millennium.Behaviors.Actions
{

    /// <summary>
    /// Task to highlight a node in the world map. Looks for the best matching
    /// </summary>
    [TaskCategory("UI"), TaskDescription("Highlights a prospecting node of a given type, it may focus the camera on it if desired"),
     TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Highlight.png")]
    public class HighlightProspectingNodeTask : Action
    {
        public ProspectingItemType InputNodeToSelectType;

        [Tooltip("Indicates if it should center the screen on the given node")]
        public SharedBool InputFocusOnNode = true;

        /// <summary>
        /// One comparer instance serves every update; its ordering alone decides which candidate
        /// GetBestNode returns first.
        /// </summary>
        private readonly ProspectingModelDistanceComparer _comparer = new ProspectingModelDistanceComparer();
        
        private ProspectingSystem _prospectingSystem;
        private WorldMapSystem _worldMapSystem;


        #region Implementation of Tasks.Task

        public override void OnAwake()
        {
            _prospectingSystem = Systems.Get<ProspectingSystem>();
            _worldMapSystem = Systems.Get<WorldMapSystem>();
        }

        #endregion

        /// <summary>
        /// Overrides the update call to highlight the tasks
        /// </summary>
        /// <returns>Returns Success when the target could be found, failure otherwise</returns>
        public override TaskStatus OnUpdate()
        {
            ProspectingItemEntryModel candidateModelToSelect = GetBestNode();
            if (!(candidateModelToSelect is null))
            {
                // The camera is pointed at the candidate's world position before the highlight is
                // sent; with InputFocusOnNode false the view is left as it is.
                if (InputFocusOnNode.Value)
                {
                    Vector3 globalPosition = _worldMapSystem.GetGlobalPosition(candidateModelToSelect.WorldMapCoords);
                    WorldmapCameraFollowEmptyObject followEmptyObject = new WorldmapCameraFollowEmptyObject(globalPosition, true);
                    EventsManager.SendEvent(new WorldMapCameraFollowEvent().Set(followEmptyObject));
                }

                IReadOnlyList<ScanGridObjectManager.Marker> markersOnLocation =
                        _prospectingSystem.ProspectingScanGridObjectManager.Markers;

                foreach (ScanGridObjectManager.Marker marker in markersOnLocation)
                {
                    WorldMapObject worldMapObject = marker.WorldMapObject;
                    // Markers without a GameObject are skipped, and the marker's protobuf position
                    // is rebuilt into domain coordinates for the comparison.
                    if (marker.GameObject != null && AreCoordinatesEqual(candidateModelToSelect.WorldMapCoords, worldMapObject.Position))
                    {
                        // Only the first matching marker gets a highlight, with no hint text and
                        // the hint turned off.
                        EventsManager.SendEvent(new ShowHighlightEvent().Set(marker.GameObject.transform, null).SetShouldDisplayHint(false));
                        break;
                    }
                }
                
                // Success is returned even when no marker matched, so it does not prove that a
                // highlight was shown.
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }

        /// <summary>
        /// Compares the domain world map coordinates with the ones in the protobuf message
        /// </summary>
        /// <param name="referenceCoordinates">Coordinates to compare to</param>
        /// <param name="position">The protobuf message of position coords to check</param>
        /// <returns></returns>
        private static bool AreCoordinatesEqual(WorldMapCoordinates referenceCoordinates, WorldMapPosition position)
        {
            // Region id and tile X and Y are copied into a new WorldMapCoordinates so both sides
            // of the equality check have the same type.
            WorldMapCoordinates compare = new WorldMapCoordinates(position.RegionId, position.TilePosition.X, position.TilePosition.Y);
            return referenceCoordinates == compare;
        }

        /// <summary>
        /// Retrieves the best prospecting node to highlight
        /// </summary>
        /// <returns>The best candidate, or null</returns>
        private ProspectingItemEntryModel GetBestNode()
        {
            // A fresh list is built on each call from all revealed objects whose type equals
            // InputNodeToSelectType.
            List<ProspectingItemEntryModel> candidateModel = new List<ProspectingItemEntryModel>();
            
            foreach (var revealedObject in _prospectingSystem.RevealedObjects.Values)
            {
                if (revealedObject.ObjectType == InputNodeToSelectType)
                {
                    candidateModel.Add(revealedObject);
                }
            }
            
            // List.Sort is unstable, so candidates the comparer ranks equal may come out in any
            // order.
            candidateModel.Sort(_comparer);
            
            // No revealed object of the wanted type yields null, which makes OnUpdate fail without
            // sending any event.
            if (!candidateModel.Empty())
            {
                return candidateModel[0];
            }

            return null;
        }
    }
}
