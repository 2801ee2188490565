/*
 * Moves the world map view to a tile set in the asset by sending a scroll event, then ends at once
 * without waiting for the scroll to finish.
 */
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Inputs.World.Events;
using ElroRia.Millenium.WorldMap;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/ScrollToWorldPosition")]

    public class ScrollToWorldPositionTutorialInstruction : TutorialInstruction
    {
        [SerializeField] private SerializableTilePosition TilePosition;

        public override void Begin()
        {
            // Region 0 is fixed here; only the tile X and Y come from the asset.
            EventsManager.SendEvent(new WorldScrollToPositionEvent()
                .Set(Systems.Get<WorldMapSystem>().GetGlobalPosition(0, TilePosition.X, TilePosition.Y)));

            End();
        }
    }
}
