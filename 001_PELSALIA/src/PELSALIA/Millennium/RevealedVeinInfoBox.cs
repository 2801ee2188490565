/*
 * Shows an info box for a revealed vein that no march is mining. It shows a frame tinted by vein
 * quality, a potential-loot panel, a remaining-time progress bar and its titles. Initialization
 * sets up the progress bar and frame and asks the server for a fresh copy of the map object. It
 * then spawns the frame, the loot panel and the base content together. When a server reply
 * contains this object, the model is replaced and the texts are redrawn.
 */
namespace PELSALIA.Millennium {
	using System.Collections.Generic;
	using Assets.ElroRia.Millenium.Scripts.Network.Events;
	using Com.Elroria.Millennium.Protobuf.Commons;
	using Com.Elroria.Millennium.Protobuf.Worldmap;
	using ElroRia.Millenium.Prospecting;
	using ElroRia.Millenium.WorldMap;
	using ElroRia.Millenium.WorldMap.Events;
	using ElroRia.Moonshots.Shared;
	using UnityEngine;
	using UnityEngine.UI;

	public class RevealedVeinInfoBox : InfoBoxWidget {
		[SerializeField][SlotConstrain(typeof(VeinLoot))] protected SlotContent VeinLoot;
		[SerializeField][SlotConstrain(typeof(ImageWidget))] protected ImageSlotContent QualityFrame;
		[SerializeField] protected LocalizationKey MiningSpeedFormatKey;
		[SerializeField] protected LocalizationKey PotentialLootKey;
		[SerializeField] protected LocalizationKey TimeRemainingKey;
		[SerializeField][NotNull] protected Material QualityFrameMaterial;
		
		private ProspectingSystem _prospectingSystem;

		protected override void Awake()
		{
			_prospectingSystem = Systems.Get<ProspectingSystem>();
			base.Awake();
		}

		protected override IPromise InitializeData()
		{
			// The progress bar is filled from the model as it stands before the server reply.
			UpdateProgressBarParameters();
			int levelAndQualityWodId = Model.WorldMapObject.RevealedVeinData.LevelAndQualityWodId;
			QualityFrame.Parameters.Color = _prospectingSystem.GetVeinQualityColor(levelAndQualityWodId);
			QualityFrame.Parameters.ImageType = Image.Type.Sliced;
			QualityFrame.Parameters.FillCenter = false;

			// Requests only this object's id. The reply is handled by
			// OnServerWorldMapObjectQueryEvent.
			EventsManager.SendEvent(new WorldMapObjectQueryEvent().Set(new List<long> { Model.WorldMapObject.Id }, false, false));

			// The loot panel gets no looted consumables and asks for potential loot instead, since
			// no march has mined the vein. The promise completes when all three parts are ready.
			return Promise.All(
				SpawnContentInLayout(QualityFrame, QualityFrame.Parameters),
				SpawnContentInLayout(VeinLoot, new LootBaseParameters().Set(null, levelAndQualityWodId, true)),
				base.InitializeData()
			);
		}

		/// <summary>
		/// The material goes on the spawned frame's image here, after initialization, and Dispose
		/// clears it.
		/// </summary>
		public override void OnInitialized()
		{
			QualityFrame.As<ImageWidget>().GetImage().material = QualityFrameMaterial;
			base.OnInitialized();
		}

		/// <summary>
		/// Only the Loot and TimeRemaining titles are overridden, and the other groups use the base
		/// labels.
		/// </summary>
		protected override LabelParameters GetTitleParameters(InfoBoxGroup infoBoxGroup)
		{
			switch (infoBoxGroup)
			{
				case InfoBoxGroup.Loot:
					return WorldMapInfoBoxHelper.GetLabelParameters(PotentialLootKey.Text(), Prefabs.DefaultLabelTitle);
				case InfoBoxGroup.TimeRemaining:
					return WorldMapInfoBoxHelper.GetLabelParameters(TimeRemainingKey.Text(), Prefabs.DefaultLabelTitle);
				default:
					return base.GetTitleParameters(infoBoxGroup);
			}
		}

		protected virtual void UpdateProgressBarParameters() {
			Progress.Parameters.Set(WorldMapInfoBoxHelper.GetProgressBarData(Model));
		}

		/// <summary>
		/// Scans the reply for this object's id and stops at the first match. The type and
		/// coordinates are kept and only the object data is replaced.
		/// </summary>
		protected void OnServerWorldMapObjectQueryEvent(ServerWorldMapObjectQueryEvent eventData)
		{
			for (int i = 0; i < eventData.WorldMapObjects.Count; i++)
			{
				if (eventData.WorldMapObjects[i].Id == Model.WorldMapObject.Id)
				{
					Model.Set(eventData.WorldMapObjects[i], Model.WorldMapObjectType, Model.Coordinates);
					UpdateTexts();
					break;
				}
			}
		}

		protected override void AddListeners()
		{
			// This listener goes on EventsManager directly, unlike the this.Listeners()
			// registrations in the sibling boxes. RemoveListeners mirrors it.
			EventsManager.AddListener<ServerWorldMapObjectQueryEvent>(OnServerWorldMapObjectQueryEvent);
			
			base.AddListeners();
		}

		protected override void RemoveListeners()
		{
			EventsManager.RemoveListener<ServerWorldMapObjectQueryEvent>(OnServerWorldMapObjectQueryEvent);
			
			base.RemoveListeners();
		}

		public override void Dispose()
		{
			QualityFrame.As<ImageWidget>().GetImage().material = null;
			
			base.Dispose();
		}
	}
}
