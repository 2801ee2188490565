/*
 * Shows an info box for a march stationed on a map tile, showing the owner name and tile type. For
 * the local player's own march, it also shows a remaining-time title and progress bar while time
 * remains. Initialization points the model at the map object under the march. Listeners redraw
 * texts when the owner's player info updates. Player info is requested only when the tracker has
 * no cached player.
 */
namespace PELSALIA.Millennium {
	using Com.Elroria.Millennium.Protobuf.Marches;
	using Com.Elroria.Millennium.Protobuf.Player;
	using Com.Elroria.Millennium.Protobuf.Worldmap;
	using ElroRia.Millenium.WorldMap;
	using ElroRia.Millenium.WorldMap.Events;
	using ElroRia.Moonshots.Shared;
	using UnityEngine;

	public class StationedMarchInfoBox : MarchInfoBox {
		private WorldMapSystem _worldMapSystem;

		/// <summary>
		/// Seconds left in the march. For example, a 3600 s duration with 600 s elapsed gives 3000.
		/// Without duration data it is 0, which hides the title and skips the progress bar.
		/// </summary>
		protected long RemainingTime => Model.March.DurationData != null ? Model.March.DurationData.SecondsDuration - Model.March.DurationData.SecondsSinceStart : 0;

		protected override void Awake() {
			_worldMapSystem = Systems.Get<WorldMapSystem>();
			base.Awake();
		}

		/// <summary>
		/// The model is re-pointed at the object under the march before base initialization, which
		/// builds its content from the model.
		/// </summary>
		protected override IPromise InitializeData() {
			WorldMapCoordinates coordinates = Systems.Get<MarchSystem>().GetMarchPosition(Model.March);
			WorldMapObject worldMapObject = _worldMapSystem.GetObjectAt(coordinates);
			Model.Set(worldMapObject, _worldMapSystem.GetObjectType(worldMapObject), coordinates);

			return base.InitializeData();
		}

		protected override LabelParameters GetTextParameters(InfoBoxGroup infoBoxGroup) {
			switch (infoBoxGroup) {
				case InfoBoxGroup.Owner:
				        string ownerName = _worldMapSystem.WorldMapHelper.GetPlayerName(OwnerId, false);
				        return _worldMapSystem.WorldMapInfoBoxHelper.GetLabelParameters(ownerName, Prefabs.DefaultLabelText);
				case InfoBoxGroup.Info:
				        // The numeric object type is formatted into the localization key, so each
				        // tile type has its own text entry.
				        string info = LocalizationSystem.Text(Prefabs.TileInfoAffix.Format((int)Model.WorldMapObjectType));
				        return _worldMapSystem.WorldMapInfoBoxHelper.GetLabelParameters(info, Prefabs.DefaultLabelText);
			}

			return base.GetTextParameters(infoBoxGroup);
		}

		protected override LabelParameters GetTitleParameters(InfoBoxGroup infoBoxGroup) {
			switch (infoBoxGroup) {
				case InfoBoxGroup.TimeRemaining:
					// A clone is used so the shared default title is not changed. A null LocId
					// leaves the title without text for other players or when no time remains.
					LabelParameters labelParameters = Prefabs.DefaultLabelTitle.Clone();
					labelParameters.LocId = OwnerId == Systems.Get<AccountSystem>().PlayerId && RemainingTime > 0 ? TimeRemainingKey : null;
					return labelParameters;
			}

			return base.GetTitleParameters(infoBoxGroup);
		}

		/// <summary>
		/// Sets the progress bar only under the same condition as the title. Otherwise the
		/// parameters are left as they are.
		/// </summary>
		protected override void UpdateProgressBarParameters() {
			if (OwnerId == Systems.Get<AccountSystem>().PlayerId && RemainingTime > 0) {
				Progress.Parameters.TotalTime = Model.March.DurationData.SecondsDuration;
				Progress.Parameters.RemainingTime = RemainingTime;
			}
		}

		protected override void AddListeners() {
			base.AddListeners();
			this.Listeners().Add<WorldMapPlayerInfoUpdatedEvent>(OnWorldMapPlayerInfoUpdatedEvent);

			// A query is sent only when no cached player exists. Otherwise the texts rely on the
			// cached data, and the update listener stays active either way.
			Player player = Systems.Get<TrackerSystem>().Get<Player>(OwnerId);
			if (player == null) {
				EventsManager.SendEvent(new WorldMapPlayerInfoQueryEvent().Set(OwnerId));
			}
		}

		private void OnWorldMapPlayerInfoUpdatedEvent(WorldMapPlayerInfoUpdatedEvent eventData) {
			if (eventData.WorldMapPlayerInfo.PlayerId == OwnerId) {
				UpdateTexts();
			}
		}
	}
}
