/*
 * Sets account and world-map state directly from serialized data, then ends at once. The
 * configured id becomes the account's base id, and one set of coordinates becomes both the player
 * base position and the current coordinates.
 */
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Systems = ElroRia.Moonshots.Shared.Systems;
using WorldMapCoordinates = ElroRia.Millenium.WorldMap.WorldMapCoordinates;
using WorldMapSystem = ElroRia.Millenium.WorldMap.WorldMapSystem;


namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/InitializeWorldMap")]
    public class InitializeWorldMapTutorialInstruction : TutorialInstruction
    {
        [SerializeField]
        protected WodIdAsset PlayerBaseId;
        [SerializeField]
        protected SerializableWorldMapCoordinates PlayerBasePosition;

        public override void Begin()
        {
            Systems.Get<AccountSystem>().BaseId = PlayerBaseId.Id;
            // Built once from the serialized region and X/Y, then assigned to both WorldMapSystem
            // properties below.
            var coordinates = new WorldMapCoordinates(PlayerBasePosition.Region, PlayerBasePosition.Position.X, PlayerBasePosition.Position.Y);
            Systems.Get<WorldMapSystem>().PlayerBasePosition = coordinates;
            Systems.Get<WorldMapSystem>().CurrentCoordinates = coordinates;
            // Ends synchronously, so the step finishes inside Begin.
            End();
        }
    }
}
