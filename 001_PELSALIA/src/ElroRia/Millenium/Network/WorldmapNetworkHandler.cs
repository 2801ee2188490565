/*
 * Forwards world-map requests to the server as commands. These cover map and object queries,
 * player info, base movement, bookmark management, an automatic merc-base spawn attempt, and two
 * cheats. Each handler builds one command from its event's fields, except the base-position
 * request, which reads the player's base id from AccountSystem. The using alias makes
 * CreateWorldMapBookmarkEvent resolve to the PELSALIA.Millennium type for both the listener and
 * the handler.
 */
using ElroRia.Millenium.Network.Commands;
using ElroRia.Millenium.Network.Commands.Cheats;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using ElroRia.Millenium.Scripts.WorldMap.Events;
using CreateWorldMapBookmarkEvent = PELSALIA.Millennium.CreateWorldMapBookmarkEvent;

namespace ElroRia.Millenium.Network {
	public class WorldmapNetworkHandler : NetworkHandler {

		#region Listeners
		
		public override void AddListeners() {
			this.Listeners()
				.Add<ChangeBaseStabilizeTimeCheatEvent>(OnChangeBaseStabilizeTimeCheatEvent)
				.Add<ExecuteDelayedRunnableCheatEvent>(OnExecuteDelayedRunnableCheatEvent)
				.Add<RegionSegmentQueryEvent>(OnRegionSegmentQueryEvent)
				.Add<TeleportPlayerBaseEvent>(OnTeleportPlayerBaseEvent)
				.Add<WorldMapPlayerInfoQueryEvent>(OnWorldMapPlayerInfoQueryEvent)
				.Add<RevealedVeinQueryEvent>(OnRevealedVeinQueryEvent)
				.Add<CreateWorldMapBookmarkEvent>(OnCreateWorldMapBookmarkEvent)
				.Add<UpdateWorldMapBookmarkEvent>(OnUpdateWorldMapBookmarkEvent)
				.Add<DeleteWorldMapBookmarkEvent>(OnDeleteWorldMapBookmarkEvent)
				.Add<GetWorldMapBookmarksEvent>(OnGetWorldMapBookmarksEvent)
				.Add<PlayerBasePositionEvent>(OnPlayerBasePositionEvent)
				.Add<WorldMapObjectQueryEvent>(OnWorldMapObjectQueryEvent)
				.Add<TryAutoMercBaseSpawnEvent>(OnTryAutoMercBaseSpawnEvent)
				;
		}

		public override void RemoveListeners() {
			this.Listeners().RemoveAll();
		}
		
		#endregion
		#region Handlers
		
		private void OnChangeBaseStabilizeTimeCheatEvent(ChangeBaseStabilizeTimeCheatEvent eventData) {
			
			// SecondsUntilStabilized is sent exactly as the event holds it.
			SendCommand(new ChangeBaseStabilizeTimeCheatCommand(eventData.SecondsUntilStabilized));
		}
		
		private void OnExecuteDelayedRunnableCheatEvent(ExecuteDelayedRunnableCheatEvent eventData) {
			
			// The class id, the time-manager class type and the delay are passed through
			// unchanged.
			SendCommand(new ExecuteDelayedRunnableCheatCommand(eventData.UniqueClassId, eventData.UniqueTimeManagerClassType, eventData.SecondsUntilExecution));
		}
		
		private void OnPlayerBasePositionEvent(PlayerBasePositionEvent eventData) {
			// Ignores the event's fields and asks for the position of the account's own base,
			// using the BaseId read from AccountSystem at send time.
			SendCommand(new PlayerBasePositionCommand(Systems.Get<AccountSystem>().BaseId));
		}
		
		private void OnWorldMapObjectQueryEvent(WorldMapObjectQueryEvent eventData) {
			// Besides the object ids, two flags are forwarded: one for under-attack indication and
			// one for troop capacity.
			SendCommand(new WorldMapObjectQueryCommand(eventData.WorldMapObjectIds, eventData.ShouldIndicateIfEntitiesAreUnderAttack, eventData.ShouldQueryTroopCapacity));
		}

		private void OnRegionSegmentQueryEvent(RegionSegmentQueryEvent eventData) {
			// RegionId and Bounds are forwarded together, so the query is limited to the given
			// bounds within that region.
			SendCommand(new RegionSegmentQueryCommand(eventData.RegionId, eventData.Bounds));
		}

		private void OnRevealedVeinQueryEvent(RevealedVeinQueryEvent eventData) {
			SendCommand(new RevealedVeinQueryCommand(eventData.WorldMapObjectId));
		}
		
		private void OnWorldMapPlayerInfoQueryEvent(WorldMapPlayerInfoQueryEvent eventData) {
			SendCommand(new WorldMapPlayerInfoQueryCommand(eventData.PlayerId));
		}

		private void OnTeleportPlayerBaseEvent(TeleportPlayerBaseEvent eventData) {
			// Sends the consumable id together with the target coordinates in one command.
			SendCommand(new TeleportPlayerBaseCommand(eventData.ConsumableId, eventData.NewBaseCoordinates));
		}
		
		private void OnCreateWorldMapBookmarkEvent(CreateWorldMapBookmarkEvent eventData) {
			// The create command takes coordinates first, then name, then type.
			SendCommand(new CreateWorldMapBookmarkCommand(eventData.BookmarkCoordinates, eventData.BookmarkName, eventData.BookmarkType));
		}
		
		private void OnDeleteWorldMapBookmarkEvent(DeleteWorldMapBookmarkEvent eventData) {
			SendCommand(new DeleteWorldMapBookmarkCommand(eventData.BookmarkIds));
		}
		
		private void OnUpdateWorldMapBookmarkEvent(UpdateWorldMapBookmarkEvent eventData) {
			// The update command orders its arguments differently from create: id, name, type, and
			// coordinates last. Match each constructor's order when editing either call.
			SendCommand(new UpdateWorldMapBookmarkCommand(
					eventData.BookmarkId,
					eventData.BookmarkName,
					eventData.BookmarkType,
					eventData.BookmarkCoordinates
					)
				);
		}

		private void OnGetWorldMapBookmarksEvent(GetWorldMapBookmarksEvent eventData) {
			// Carries no filter, so each request asks for the bookmark list with no arguments.
			SendCommand(new GetWorldMapBookmarksCommand());
		}
		
		private void OnTryAutoMercBaseSpawnEvent(TryAutoMercBaseSpawnEvent eventData) {
			// Carries no data from the event.
			SendCommand(new TryAutoMercBaseSpawnCommand());
		}
		
		#endregion
	}
}
