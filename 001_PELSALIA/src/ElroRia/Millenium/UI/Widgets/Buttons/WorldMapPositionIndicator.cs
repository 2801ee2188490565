/*
 * Shows the camera's current world-map coordinates as a localized label. The text is built at
 * initialization from WorldMapSystem.CurrentCoordinates. On each camera move it is rebuilt and
 * pushed to the spawned label only when the coordinates differ from the last shown ones.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.UI.Widgets.Buttons
{
	public class WorldMapPositionIndicator : Widget<WidgetParameters>
	{
		[SlotConstrain(typeof(ImageWidget))]
		[SerializeField]
		protected ImageSlotContent Background;

		[SlotConstrain(typeof(LabelWidget))]
		[SerializeField]
		protected LabelSlotContent Text;

		[SerializeField] private LocalizationKey _locationFormatKey = default;

		private WorldMapSystem _worldMapSystem;
		private LocalizationSystem _localizationSystem;
		private WorldMapPosition _currentPosition;

		protected override void Awake()
		{
			_worldMapSystem = Systems.Get<WorldMapSystem>();
			_localizationSystem = Systems.Get<LocalizationSystem>();
			base.Awake();
		}

		protected override IPromise InitializeData()
		{
			Background.Parameters.ImageType = Image.Type.Sliced;
			Background.Parameters.FillCenter = true;

			// Sets the label text before spawning, so the label appears with the current position.
			UpateCurrentPosition(_worldMapSystem.CurrentCoordinates);

			return Promise.All(
				SpawnContentInLayout(Background, Background.Parameters),
				SpawnContentInLayout(Text, Text.Parameters)
			);
		}

		protected override void AddListeners()
		{
			this.Listeners()
				.Add<WorldMapCameraMovedEvent>(OnWorldMapCameraMovedEvent);
		}

		protected override void RemoveListeners()
		{
			this.Listeners().RemoveAll();
		}

		/// <summary>
		/// Returns true and rebuilds the text, formatted from region, X and Y, only on the first
		/// call or when the coordinates changed; otherwise it returns false and leaves everything
		/// as is.
		/// </summary>
		private bool UpateCurrentPosition(WorldMapCoordinates coordinates)
		{
			if (_currentPosition == null ||
			    (WorldMapCoordinates) _currentPosition != coordinates)
			{
				_currentPosition = coordinates;
				
				Text.Parameters.LocalizedText = _localizationSystem.Text(_locationFormatKey,
						coordinates.RegionId,
						coordinates.X,
						coordinates.Y
					);

				return true;
			}

			return false;
		}

		private void OnWorldMapCameraMovedEvent(WorldMapCameraMovedEvent eventData)
		{
			if (UpateCurrentPosition(_worldMapSystem.CurrentCoordinates))
			{
				// Updating Parameters alone does not change the spawned label, so the new text is
				// pushed to it directly.
				Text.As<LabelWidget>().SetText(Text.Parameters.LocalizedText);
			}
		}
	}
}
