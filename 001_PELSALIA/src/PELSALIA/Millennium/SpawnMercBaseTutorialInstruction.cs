/*
 * Places a mercenary base on the world map locally: the base config found by MercenaryBaseWodId
 * supplies the expiry time, a WorldMapObject is built at the configured tile in region 0, and it
 * is handed to the world map system before the instruction ends. Asset validation checks that all
 * four references are assigned.
 */
using ElroRia.Millenium.WorldMap.Metadata;
using UnityEngine;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/SpawnMercBase")]

    public class SpawnMercBaseTutorialInstruction : TutorialInstruction, IValidateAssetCallbackReceiver
    {
        public WodIdAsset MercBaseId;
        public WodIdAsset MercBaseObjectId;
        public SerializableTilePosition MercBaseLocation;
        public WodIdAsset MercenaryBaseWodId;

        public override void Begin()
        {
            var worldMapSystem = Systems.Get<WorldMapSystem>();

            int wodId = MercenaryBaseWodId.Id;

            MercBase mercBase = worldMapSystem.WorldMapHelper.FindMercBaseWithWodId(wodId);
            
            // The config's spawn length becomes the new base's SecondsToExpire, and the same id
            // that found the config is stored as ConfigWodId.
            long spawnLength = mercBase.SpawnLength;
                
            // MercBaseId.Id serves both as the object Id and as the MercenaryBaseData Id; the base
            // starts at level 1, Active, with Version 1.
            var mercBaseObject = new WorldMapObject
            {
                Id = MercBaseId.Id,
                WodId = MercBaseObjectId.Id,
                Position = new WorldMapPosition()
                {
                    RegionId = 0,
                    TilePosition = new TilePosition()
                    {
                        X = MercBaseLocation.X,
                        Y = MercBaseLocation.Y
                    }
                },
                MercenaryBaseData = new MercenaryBaseData()
                {
                    Id = MercBaseId.Id,
                    Level = 1,
                    ConfigWodId = MercenaryBaseWodId.Id,
                    SecondsToExpire = spawnLength,
                    State = BaseState.Active
                },
                Version = 1
            };

            worldMapSystem.AddObject(mercBaseObject);
            
            End();
        }

        public bool IsAssetValid()
        {
            // These are only null checks; the id values themselves are not inspected.
            return MercBaseId != null && MercBaseObjectId != null && MercenaryBaseWodId != null && MercBaseLocation != null;
        }
    }
}
