/*
 * Builds an UpdatedMarch locally from serialized fields and sends it in a
 * ServerUpdateMarchesNoticeEvent, as though the server reported it. The step ends after Duration
 * seconds. CreateMarchData supplies identity, owner, stats and army, and Begin wraps it in status,
 * position, timing and target data.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Military;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {
	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/UpdateMarch")]
	public class GatheringMarchArrivedTutorialInstruction : TutorialInstruction {
		[SerializeField] private MarchUpdateReason UpdateReason;
		[SerializeField] private WodIdAsset PlayerBaseId;
		[SerializeField] private SerializableTilePosition TargetLocation;
		[SerializeField] private WodIdAsset MarchId;
		[SerializeField] private int MarchSpeed;
		[SerializeField] private List<SerializableQuantity> Army;

		[SerializeField] private int Duration = 5;
		[SerializeField] private int Version = 1;

		public override void Begin() {
			// When the MarchSystem lookup is falsy, nothing is sent and End is never called.
			if (Systems.Get<MarchSystem>()) {
				List<UpdatedMarch> updatedMarches = new List<UpdatedMarch>();
				// The march is implanted at TargetLocation in region 0, with zero seconds elapsed.
				// Its target object id is the tile index of that same position.
				UpdatedMarch updatedMarch = new UpdatedMarch {
					Reason = UpdateReason,
					March =  new March {
						MarchData = CreateMarchData(),
						Status = MarchStatus.MARCH_STATUS_IMPLANTED,
						StationedData = new MarchStationedData {
							CurrentPosition = new WorldMapPosition {
								RegionId = 0,
								TilePosition = new TilePosition {
									X = TargetLocation.X,
									Y = TargetLocation.Y
								},
							}
						},
						DurationData = new DurationData {
							SecondsDuration = Duration,
							SecondsSinceStart = 0
						},
						TargetWorldMapObjectId = Systems.Get<WorldMapSystem>().GetTileIndex(0, TargetLocation.X, TargetLocation.Y),
						Version = Version
					}
				};
				updatedMarches.Add(updatedMarch);
				EventsManager.SendEvent<ServerUpdateMarchesNoticeEvent>(new ServerUpdateMarchesNoticeEvent().Set(updatedMarches,new List<RemovedMarch>()));
				// Waiting Duration seconds (default 5) matches the SecondsDuration given to the
				// march.
				Promise.Resolved().WaitForSeconds(Duration).Then(() => {
					End();
				});
			}
		}

		/// <summary>
		/// Builds a gather march for the current player from AccountSystem, owned by PlayerBaseId.
		/// One stat is fixed at 100 and another comes from MarchSpeed. All five coefficient stats
		/// are 1.
		/// </summary>
		private MarchData CreateMarchData() {
			long playerId = Systems.Get<AccountSystem>().PlayerId;
			MarchData marchData = new MarchData {
				Id = MarchId.Id,
				OwningBaseId = PlayerBaseId.Id,
				PlayerId = playerId,
				Type = MarchType.MARCH_TYPE_GATHER,
				MarchStats = new List<Stat> {
					new Stat {
						CurrentValue = 100,
						StatId = 100205
					},
					new Stat {
						CurrentValue = MarchSpeed,
						StatId = 600001
					}
				},
				PrivateData = new PrivateData {
					MarchCoefStats = new List<Stat> {
						new Stat {
							CurrentValue = 1,
							StatId = 600002
						},
						new Stat {
							CurrentValue = 1,
							StatId = 600003
						},
						new Stat {
							CurrentValue = 1,
							StatId = 600004
						},
						new Stat {
							CurrentValue = 1,
							StatId = 600005
						},
						new Stat {
							CurrentValue = 1,
							StatId = 600006
						}
					},
					Army = new Army {
						Units = Army.ToQuantityList()
					},
				},
			};

			return marchData;
		}
	}
}
