/*
 * Shows an info box for a march that is mining a revealed vein. The box estimates between server
 * updates how much resource is left in the vein and how much the march has loaded. Initialization
 * finds the map object at the march's position and spawns a frame tinted by vein quality. Adding
 * listeners registers a per-frame update and then sends a vein query. Each matching server reply
 * stores public and private vein data, stamps the time and rebuilds the texts and the loot panel.
 * The per-frame update extrapolates from the stored values using the vein's rate stat and the time
 * elapsed.
 */
namespace PELSALIA.Millennium {
	using System;
	using Assets.ElroRia.Millenium.Scripts.Network.Events;
	using ElroRia.Millenium.WorldMap.Events;
	using Com.Elroria.Millennium.Protobuf.Commons;
	using Com.Elroria.Millennium.Protobuf.Marches;
	using Com.Elroria.Millennium.Protobuf.Worldmap;
	using ElroRia.Millenium.Prospecting;
	using ElroRia.Millenium.WorldMap;
	using ElroRia.Moonshots.Shared;
	using UnityEngine;
	using UnityEngine.UI;

	public class MiningCampInfoBox : MarchInfoBox {
		[SerializeField][SlotConstrain(typeof(ImageWidget))] protected ImageSlotContent QualityFrame;
		[SerializeField][SlotConstrain(typeof(VeinLoot))] protected SlotContent VeinLoot;
		[SerializeField] protected LocalizationKey ProportionKey;
		[SerializeField] protected LocalizationKey TimeUntilFullKey;
		[SerializeField] protected LocalizationKey TimeUntilEmptyKey;
		[SerializeField][NotNull] protected Material QualityFrameMaterial;

		/// <summary>
		/// True when the box's owner is the local player. This decides which vein stats are used
		/// and which time title is shown.
		/// </summary>
		private bool _ownMarch;
		private RevealedVeinPublicMessage _publicData;
		private RevealedVeinPrivateMessage _privateData;
		/// <summary>
		/// Time the last vein reply arrived. UpdateInfoBox measures elapsed load growth from this
		/// moment.
		/// </summary>
		private double _updateTime;
		private ProspectingSystem _prospectingSystem;
		/// <summary>
		/// Taken from the vein at initialization. It is used both for the frame colour and for the
		/// loot panel.
		/// </summary>
		private int _levelAndQualityWodId;
		/// <summary>
		/// Id of the mining object. Replies carrying any other id are ignored.
		/// </summary>
		private long _worldMapObjectId;
		private WorldMapSystem _worldMapSystem;

		protected override void Awake() {
			base.Awake();
			_worldMapSystem = Systems.Get<WorldMapSystem>();
			_prospectingSystem = Systems.Get<ProspectingSystem>();
		}

		/// <summary>
		/// Replaces the model's map object with the one found at the march's current position, so
		/// later reads of Model.WorldMapObject refer to the vein. The returned promise completes
		/// only when both the frame spawn and the base initialization complete.
		/// </summary>
		protected override IPromise InitializeData() {
			_ownMarch = OwnerId == Systems.Get<AccountSystem>().PlayerId;

			MarchSystem marchSystem = Systems.Get<MarchSystem>();
			WorldMapCoordinates coordinates = marchSystem.GetMarchPosition(Model.March);
			WorldMapObject worldMapObject = _worldMapSystem.GetObjectAt(coordinates);
			Model.Set(worldMapObject, _worldMapSystem.GetObjectType(worldMapObject), coordinates);

			_levelAndQualityWodId = worldMapObject.RevealedVeinData.LevelAndQualityWodId;
			_worldMapObjectId = worldMapObject.Id;
			QualityFrame.Parameters.Color = _prospectingSystem.GetVeinQualityColor(_levelAndQualityWodId);
			QualityFrame.Parameters.ImageType = Image.Type.Sliced;
			QualityFrame.Parameters.FillCenter = false;

			return Promise.All(SpawnContentInLayout(QualityFrame, QualityFrame.Parameters), base.InitializeData());
		}

		/// <summary>
		/// The material goes on the spawned frame's image here, after initialization, and Dispose
		/// clears it again.
		/// </summary>
		public override void OnInitialized() {
			QualityFrame.As<ImageWidget>().GetImage().material = QualityFrameMaterial;
			base.OnInitialized();
		}

		/// <summary>
		/// Groups without a case, and the Alliance group before public data arrives, leave result
		/// null and fall through to the base labels.
		/// </summary>
		protected override LabelParameters GetTextParameters(InfoBoxGroup infoBoxGroup) {
			string result = null;
			switch (infoBoxGroup) {
				case InfoBoxGroup.Millennium:
					result = LocalizationSystem.Number(RemainingUb(), 0);
					break;
				case InfoBoxGroup.Owner:
					result = _worldMapSystem.WorldMapHelper.GetPlayerName(OwnerId, false);
					break;
				case InfoBoxGroup.Alliance:
					result = _publicData != null ? LocalizationSystem.Text(Prefabs.NameAndTagKey, _publicData.OwnerAllianceTag, _publicData.OwnerAllianceName) : null;
					break;
			}

			return result != null ? WorldMapInfoBoxHelper.GetLabelParameters(result, Prefabs.DefaultLabelText) : base.GetTextParameters(infoBoxGroup);
		}

		protected override LabelParameters GetTitleParameters(InfoBoxGroup infoBoxGroup) {
			if (infoBoxGroup == InfoBoxGroup.TimeRemaining) {
				// Other players' marches, and own marches whose vein will run out first, show the
				// generic remaining-time title. Otherwise the title says time until the march is
				// full. UpdateInfoBox may later switch it to time until empty.
				return WorldMapInfoBoxHelper.GetLabelParameters(!_ownMarch || WillVeinCollapse() ? TimeRemainingKey.Text() : TimeUntilFullKey.Text(), Prefabs.DefaultLabelTitle);
			}
			return base.GetTitleParameters(infoBoxGroup);
		}

		/// <summary>
		/// True when the vein's progress-bar time runs out before the march's own duration ends.
		/// For example, 300 s of vein left against 600 s of march left gives true. A march without
		/// duration data counts as 0 s left, so the result is false.
		/// </summary>
		protected bool WillVeinCollapse() {
			TimeProgressBarData progressBarData = _worldMapSystem.WorldMapInfoBoxHelper.GetProgressBarData(Model);
			DurationData durationData = Model.March.DurationData;
			float marchTimeLeft = durationData != null ? durationData.SecondsDuration - durationData.SecondsSinceStart : 0;
			return progressBarData != null && progressBarData.RemainingTime < marchTimeLeft;
		}

		/// <summary>
		/// Runs every frame once listeners are added. For example, a stored load of 50 with a rate
		/// of 2 per second and 10 s since the reply gives 70, capped at TotalLoadCapacity.
		/// </summary>
		protected void UpdateInfoBox() {
			if (_ownMarch && _privateData != null) {
				double time = TimestampUtil.CurrentTime - _updateTime;
				double currentLoad = _privateData.CurrentLoadCapacity;
				Stat lootStats = GetVeinStats();
				if (lootStats != null) {
					currentLoad += lootStats.CurrentValue * time;
				}
				currentLoad = Math.Min(_privateData.TotalLoadCapacity, currentLoad);

				LabelWidget labelWidget = GetLabel(InfoBoxGroup.Load, Texts);
				if (labelWidget != null) {
					labelWidget.SetText(LocalizationSystem.Text(ProportionKey, LocalizationSystem.Number(currentLoad, 0), LocalizationSystem.Number(_privateData.TotalLoadCapacity, 0)));
				}
				labelWidget = GetLabel(InfoBoxGroup.TimeRemaining, Titles);
				// When the remaining free capacity is at least what the vein still holds, the vein
				// empties before the march fills, so the title changes to time until empty.
				if (labelWidget != null && _privateData.TotalLoadCapacity - currentLoad >= RemainingUb() && !WillVeinCollapse()) {
					labelWidget.SetText(TimeUntilEmptyKey);
				}
			}
			LabelWidget millenniumLabel = GetLabel(InfoBoxGroup.Millennium, Texts);
			if (millenniumLabel != null) {
				millenniumLabel.SetText(LocalizationSystem.Number(RemainingUb(), 0));
			}
		}

		/// <summary>
		/// Any loot panel already spawned is disposed first, so repeated server replies replace the
		/// panel instead of adding another. No panel is spawned until private data has arrived.
		/// </summary>
		protected void UpdateLoot() {
			if (VeinLoot.As<VeinLoot>() != null) {
				VeinLoot.Dispose();
			}
			if (_privateData != null) {
				SpawnContentInLayout(VeinLoot, new LootBaseParameters().Set(_privateData.ConsumablesLooted, _levelAndQualityWodId));
			}
		}

		/// <summary>
		/// Falls back to the stats on the map object. Fresher stats from the last reply replace
		/// them, taken from private data for the owner and public data for others.
		/// </summary>
		private Stat GetVeinStats() {
			Stat result = Model.WorldMapObject.RevealedVeinData.VeinStats;
			if (_ownMarch && _privateData != null) {
				result = _privateData.VeinStats;
			} else if (!_ownMarch && _publicData != null) {
				result = _publicData.VeinStats;
			}

			return result;
		}

		/// <summary>
		/// Subtracts the amount mined since the map model's update time from the stored amount. For
		/// example, 1000 minus a rate of 2 over 100 s gives 800. After 600 s the result would be
		/// -200, which is clamped to 0.
		/// </summary>
		protected double RemainingUb() {
			double remainingUb = Model.WorldMapObject.RevealedVeinData.CurrentResourceAmount;
			Stat lootStats = GetVeinStats();
			if (lootStats != null) {
				WorldMapObjectModel objectModel = _worldMapSystem.GetModel(Model.Coordinates);
				if (objectModel != null) {
					double time = TimestampUtil.CurrentTime - objectModel.UpdateTime;
					remainingUb -= lootStats.CurrentValue * time;
				}
			}

			return Math.Max(remainingUb, 0);
		}

		/// <summary>
		/// Replies are broadcast, so the object id is checked before storing anything.
		/// </summary>
		protected void OnServerRevealedVeinQueryEvent(ServerRevealedVeinQueryEvent eventData) {
			if (eventData.WorldMapObjectId == _worldMapObjectId) {
				_publicData = eventData.PublicData;
				_privateData = eventData.PrivateData;
				_updateTime = TimestampUtil.CurrentTime;
				UpdateTexts();
				UpdateLoot();
			}
		}

		/// <summary>
		/// The reply listener is added before the query is sent so that the answer is not missed.
		/// </summary>
		protected override void AddListeners() {
			UpdatesManager.AddUpdate(UpdateInfoBox);
			base.AddListeners();
			this.Listeners().Add<ServerRevealedVeinQueryEvent>(OnServerRevealedVeinQueryEvent);
			EventsManager.SendEvent(new RevealedVeinQueryEvent().Set(Model.WorldMapObject.Id));
		}

		protected override void RemoveListeners() {
			UpdatesManager.RemoveUpdate(UpdateInfoBox);
			base.RemoveListeners();
		}

		/// <summary>
		/// Clears the cached server data along with the material, so a reused box does not show
		/// stale vein values.
		/// </summary>
		public override void Dispose() {
			QualityFrame.As<ImageWidget>().GetImage().material = null;
			_publicData = null;
			_privateData = null;
			_updateTime = 0;
			base.Dispose();
		}
	}
}
