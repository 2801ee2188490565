/*
 * Shows an info box for a player's base on the world map. It reads cached player info for the
 * owner at initialization. It sends a query for fresh info when listeners are added and redraws
 * texts when a matching update arrives.
 */
namespace PELSALIA.Millennium {
	using Com.Elroria.Millennium.Protobuf.Player;
	using Com.Elroria.Millennium.Protobuf.Worldmap;
	using ElroRia.Millenium.Prospecting;
	using ElroRia.Millenium.WorldMap;
	using ElroRia.Millenium.WorldMap.Events;
	using ElroRia.Moonshots.Shared;

	public class PlayerBaseInfoBox : InfoBoxWidget {
		protected WorldMapPlayerInfo PlayerInfo;

		protected override IPromise InitializeData() {
			// Cached info is used first, so texts can render before any reply arrives.
			PlayerInfo = Systems.Get<TrackerSystem>().Get<WorldMapPlayerInfo>(OwnerId);
			UpdateIconParameters();

			return base.InitializeData();
		}

		public override void OnInitialized() {
			base.OnInitialized();
			UpdateTitle();
		}

		protected override void AddListeners() {
		    base.AddListeners();
		    this.Listeners().Add<WorldMapPlayerInfoUpdatedEvent>(OnWorldMapPlayerInfoUpdatedEvent);
		    // The update listener is added before the query is sent, so the reply is handled.
		    EventsManager.SendEvent(new WorldMapPlayerInfoQueryEvent().Set(OwnerId));
		}

	    protected override void RemoveListeners() {
		    base.RemoveListeners();
		    // Removes every listener registered through this.Listeners(), including any that
		    // subclasses add.
		    this.Listeners().RemoveAll();
		}

	    /// <summary>
	    /// Updates for other players are ignored.
	    /// </summary>
	    protected virtual void OnWorldMapPlayerInfoUpdatedEvent(WorldMapPlayerInfoUpdatedEvent eventData) {
		    if (eventData.WorldMapPlayerInfo.PlayerId == OwnerId) {
			    PlayerInfo = eventData.WorldMapPlayerInfo;
			    UpdateTexts();
		    }
		}
	}
}
