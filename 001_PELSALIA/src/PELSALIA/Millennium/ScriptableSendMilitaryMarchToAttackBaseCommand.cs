/*
 * Scriptable cheat command that builds an attack march toward the tile entered through UI text
 * fields. It looks up the object at that position and picks a player-base or nomad-base attack. It
 * then fills a MarchSetupModel whose capacity comes from MarchSystem limits. Units are taken
 * greedily, in a sorted order, until the capacity is used up. Only the region and tile coordinates
 * are read from the UI; everything else comes from the game systems at the moment GetCommand is
 * called.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Units;
using ElroRia.Millenium.Units.Metadata;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    public class ScriptableSendMilitaryMarchToAttackBaseCommand : ScriptableCommand
    {
        /// <summary>
        /// Identifies the unit class treated as miners; both the sort order and the unit filter
        /// compare each unit's TargetClassWodId against it.
        /// </summary>
        [SerializeField] private WodIdAsset _unitMinerClass;
        
        /// <summary>
        /// Starts with an empty TilePosition so that SetX and SetY can write into it without a null
        /// check.
        /// </summary>
        public WorldMapPosition WorldmapPositionToAttack = new WorldMapPosition
        {
            TilePosition = new TilePosition()
        };


        public override IClientServerCommand GetCommand()
        {
            return new SendMilitaryMarchToAttackBaseCommand(GetMarchSetupModel());
        }

        private MarchSetupModel GetMarchSetupModel()
        {
            WorldMapSystem worldMapSystem = Systems.Get<WorldMapSystem>();
            WorldMapObject targetWorldMapObject;
            // When no object is found, the target becomes a placeholder at region 0, tile (0,0),
            // and the type is Unknown. Any type other than PlayerBase ends up as NomadBaseAttack.
            bool worldmapObject = GetWorldmapObject(out targetWorldMapObject);
            WorldMapObjectType objectType = worldmapObject ? worldMapSystem.GetObjectType(targetWorldMapObject) : WorldMapObjectType.Unknown;
            MarchType marchType = objectType == WorldMapObjectType.PlayerBase ? MarchType.PlayerBaseAttack : MarchType.NomadBaseAttack;
            MarchSetupModel marchModel = new MarchSetupModel
            {
                State = MarchSetupState.Init,
                MarchType = marchType,
                OwningBasePosition = Systems.Get<WorldMapSystem>().GetOwningBasePosition(),
                Target = targetWorldMapObject,
                Aggressive = Systems.Get<MarchSystem>().IsMarchAggressive(marchType)
            };
            UpdateMarchUnitCapacity(marchModel);
            return marchModel;
        }

        private void UpdateMarchUnitCapacity(MarchSetupModel marchModel)
        {
            UnitsSystem unitsSystem = Systems.Get<UnitsSystem>();
            // Both fields start at the full capacity, and UnitSlotsLeft is then reduced as units
            // are assigned.
            marchModel.UnitSlotsLeft = marchModel.MarchCapacity = GetMarchCapacity(marchModel);
            bool military = marchModel.MarchSetupType == MarchSetupType.Military;
            List<UnitWod> sortedUnits = GetSortedUnits(military);
            for (int i = 0; i < sortedUnits.Count; i++)
            {
                UnitWod unitWod = sortedUnits[i];
                long ownedCount = unitsSystem.GetOwnedCount(unitWod.Id);
                // The unit is eligible when the setup is Delivery, or when it is a non-miner on a
                // military march, or a miner on a non-military one.
                bool onlyWharf = marchModel.MarchSetupType == MarchSetupType.Delivery || ((!military || unitWod.TargetClassWodId != _unitMinerClass.Id) && (military || unitWod.TargetClassWodId == _unitMinerClass.Id));
                // Unowned units get no entry in Units at all, while ineligible owned units are
                // listed with a count of 0.
                if (ownedCount <= 0)
                {
                    continue;
                }

                if (onlyWharf)
                {
                    // The fill is greedy. With capacity 100 and eligible owned counts of 60 and
                    // 70, the first unit takes 60 and the second takes 40. Every later unit then
                    // takes 0.
                    long takenCount = System.Math.Min(marchModel.UnitSlotsLeft, ownedCount);
                    marchModel.UnitSlotsLeft -= takenCount;
                    marchModel.Units[unitWod.Id] = takenCount;
                }
                else
                {
                    marchModel.Units[unitWod.Id] = 0L;
                }
            }
        }

        private List<UnitWod> GetSortedUnits(bool military)
        {
            List<UnitWod> rawUnitList = Systems.Get<UnitsSystem>().GetRawUnitList();
            // Sorts in place and returns the same list. The miner class goes last for military
            // marches and first otherwise, then units are ordered by descending tier, then by
            // ascending TargetClassWodId.
            rawUnitList.Sort((unitWod1, unitWod2) =>
            {
                if (unitWod1.TargetClassWodId != unitWod2.TargetClassWodId)
                {
                    if (unitWod1.TargetClassWodId == _unitMinerClass.Id)
                    {
                        return military ? 1 : -1;
                    }

                    if (unitWod2.TargetClassWodId == _unitMinerClass.Id)
                    {
                        return military ? -1 : 1;
                    }
                }

                if (unitWod1.Tier > unitWod2.Tier)
                {
                    return -1;
                }

                if (unitWod1.Tier < unitWod2.Tier)
                {
                    return 1;
                }

                if (unitWod1.TargetClassWodId > unitWod2.TargetClassWodId)
                {
                    return 1;
                }

                return unitWod1.TargetClassWodId < unitWod2.TargetClassWodId ? -1 : 0;
            });
            return rawUnitList;
        }

        /// <summary>
        /// The result is the base march capacity, reduced by whichever limits apply. For example, a
        /// base of 500 with a rally limit of 300 gives 300, and a base-defense target with max 1000
        /// and 900 occupied then gives 100.
        /// </summary>
        private static long GetMarchCapacity(MarchSetupModel marchModel)
        {
            MarchSystem marchSystem = Systems.Get<MarchSystem>();
            long marchCapacity = marchSystem.MarchHelper.GetMarchCapacity();
            if (marchSystem.IsRally(marchModel.MarchType))
            {
                marchCapacity = System.Math.Min(marchCapacity, marchSystem.MarchHelper.GetOffensiveRallyCapacity());
            }

            March marchById = marchSystem.GetMarch(marchModel.TargetMarchId);
            if (marchSystem.IsBaseDefense(marchModel.MarchType))
            {
                var capacity = Systems.Get<TrackerSystem>()
                    .Get<BaseDefenseCapacity>(marchModel.TargetWorldMapObjectId);
                if (capacity != null)
                {
                    marchCapacity = System.Math.Min(marchCapacity, capacity.MaxCapacity - capacity.OccupiedCapacity);

                }
            }
            else if (marchById != null && marchSystem.MarchHelper.IsMarchAllied(marchById))
            {
                long remainingCapacity = marchSystem.MarchHelper.GetMarchCapacity(marchById) -
                         marchSystem.MarchHelper.GetMarchUnitCount(marchById);
                marchCapacity = System.Math.Min(marchCapacity, remainingCapacity);
            }

            return marchCapacity;
        }


        public void SetRegion(Text value)
        {
            // Text that does not parse leaves the previous value unchanged; the same holds for
            // SetX and SetY.
            if (int.TryParse(value.text, out var region))
            {
                WorldmapPositionToAttack.RegionId = region;
            }
        }

        public void SetX(Text value)
        {
            if (int.TryParse(value.text, out var x))
            {
                WorldmapPositionToAttack.TilePosition.X = x;
            }
        }

        public void SetY(Text value)
        {
            if (int.TryParse(value.text, out var y))
            {
                WorldmapPositionToAttack.TilePosition.Y = y;
            }
        }

        private bool GetWorldmapObject(out WorldMapObject worldmapObject)
        {

            // The position is converted to WorldMapCoordinates through an explicit cast.
            worldmapObject = Systems.Get<WorldMapSystem>().GetObjectAt((WorldMapCoordinates)WorldmapPositionToAttack);
            if (worldmapObject == null)
            {
                worldmapObject = new WorldMapObject
                {
                    Position = new WorldMapPosition
                    {
                        RegionId = 0,
                        TilePosition = new TilePosition
                        {
                            X = 0,
                            Y = 0
                        }
                    }
                };
                return false;
            }

            return true;
        }
    }
}
