/*
 * Adds the player's own base to the world map locally: the player id and name come from the
 * account system, the position comes from the world map system's stored player base position, and
 * the new object is added before the instruction ends. The base starts at level 1, Active, not
 * burning and without a shield, and the current player owns it.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using ElroRia.Millenium.WorldMap;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/SpawnPlayerBase")]

    public class SpawnPlayerBaseTutorialInstruction : TutorialInstruction
    {
        public WodIdAsset PlayerBaseId;
        public WodIdAsset PlayerBaseObjectId;
        /// <summary>
        /// Not serialized; it is overwritten with the account name on each Begin.
        /// </summary>
        private string PlayerBaseName;

        public override void Begin()
        {
            var worldMapSystem = Systems.Get<WorldMapSystem>();
            long PlayerId = Systems.Get<AccountSystem>().PlayerId;
            PlayerBaseName = Systems.Get<AccountSystem>().PlayerName;

            
            
            var newObject = new WorldMapObject()
            {
                
                Position = new WorldMapPosition
                {
                    RegionId = worldMapSystem.PlayerBasePosition.RegionId,
                    TilePosition = new TilePosition()
                    {
                        X = worldMapSystem.PlayerBasePosition.X,
                        Y = worldMapSystem.PlayerBasePosition.Y
                    }
                },
                
                PlayerBaseData = new PlayerBaseData()
                {
                    Level = 1,
                    Name = PlayerBaseName,
                    BurningSecondsRemaining = 0,
                    HasShield = false,
                    State = BaseState.Active,

                    OwnerId = PlayerId
                }
            };
            
            // The ids are assigned after the initializer from the two asset references, so both
            // must be set.
            newObject.Id = PlayerBaseId.Id;
            newObject.WodId = PlayerBaseObjectId.Id;
            
            worldMapSystem.AddObject(newObject);
            
            End();
        }
    }
}
