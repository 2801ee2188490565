/*
 * Holds a world map object assigned through IWorldmapObject. When ShowTreasureFeedback is called,
 * it sends a ShowTreasureFeedbackEvent with StartPoint's position and a reward's WOD id. With no
 * object, no revealed data or no rewards, it sends nothing.
 */
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap.Events;

namespace ElroRia.Millenium.Prospecting
{
    public class ShowTreasureAnimFeedbackHelper : MonoBehaviour, IWorldmapObject
    {
        [SerializeField]
        protected Transform StartPoint;
        
        public WorldMapObject WorldMapObjectData { get; set; }
        
        public void ShowTreasureFeedback()
        {
            if (WorldMapObjectData != null && WorldMapObjectData.RevealedTreasureData != null && WorldMapObjectData.RevealedTreasureData.TreasureRewards != null
                && WorldMapObjectData.RevealedTreasureData.TreasureRewards.Count > 0)
            {
                // Only the first reward is used.
                var wodId = WorldMapObjectData.RevealedTreasureData.TreasureRewards[0].WodId;
                EventsManager.SendEvent(new ShowTreasureFeedbackEvent().Set(StartPoint.position, wodId));
            }
        }
    }
}
