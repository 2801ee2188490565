/*
 * Places an on-screen indicator toward the player's base, snaps its button onto an attach point
 * and shows the distance to the base in world units. Tapping it sends ChangeWorldMapPositionEvent
 * with the base position. OnInitialized caches the transforms that UpdatePositionButton reads, and
 * UpdatePlayerBasePositionEvent is routed to the inherited camera-moved handler. In the tutorial
 * state the widget asks to be closed one frame after initializing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Scripts.WorldMap.Events;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Millenium.WorldMap.View;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.Widgets
{
	public class PlayerBasePositionButton : PositionIndicator
	{
		[SerializeField]
		[SlotConstrain(typeof(ExpandingButton))]
		protected ExpandingButtonSlotContent WorldMapButton;

		[SerializeField]
		[SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent Icon;

		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent DistanceLabel;

		[SerializeField]
		protected SlotContent AttachPoint;

		[SerializeField]
		private Vector3 _playerBaseOffset;

		private WorldMapSystem _worldMapSystem;

		private RectTransform _attachPoint;

		private RectTransform _button;

		protected override IPromise InitializeData()
		{
			_worldMapSystem = Systems.Get<WorldMapSystem>();
			WorldMapButton.Parameters.Action = OnButtonClicked;
			return Promise.All(SpawnContentInLayout(WorldMapButton, WorldMapButton.Parameters), SpawnContentInLayout(Icon, Icon.Parameters), SpawnContentInLayout(DistanceLabel, DistanceLabel.Parameters), base.InitializeData());
		}

		public override void OnInitialized()
		{
			// Relies on the prefab hierarchy: the first child is the indicator anchor and its
			// first child is the arrow, and changing that order breaks both lookups.
			ArrowRectTransformAnchor = base.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>();
			RectTransformAnchor = base.transform.GetChild(0).GetComponent<RectTransform>();
			_attachPoint = _layoutInstance.GetSlot(AttachPoint).GetComponent<RectTransform>();
			_button = _layoutInstance.GetSlot(WorldMapButton).GetComponent<RectTransform>();
			OnWorldMapCameraMovedEvent(null);
			base.gameObject.SetActive(true);
			AutoDisposeIfWrongGameState();
		}

		private void AutoDisposeIfWrongGameState()
		{
			IGameStateTrackingSystem gameStateTrackingSystem = Systems.Get<IGameStateTrackingSystem>();
			if (gameStateTrackingSystem.GetCurrentGameState() == GameStateEnum.Tutorial)
			{
				StartCoroutine(DisposeDelayed());
			}
		}

		private IEnumerator DisposeDelayed()
		{
			// Yielding one frame sends the close request after OnInitialized has returned instead
			// of while initialization is still running.
			yield return null;
			EventsManager.SendEvent(new CloseWidget().Set(base.Id));
		}

		protected override void AddListeners()
		{
			EventsManager.AddListener<UpdatePlayerBasePositionEvent>(OnWorldMapCameraMovedEvent);
			base.AddListeners();
		}

		public override void Dispose()
		{
			_attachPoint = null;
			_button = null;
			base.Dispose();
		}

		private void OnButtonClicked()
		{
			EventsManager.SendEvent(new ChangeWorldMapPositionEvent().Set(_worldMapSystem.PlayerBasePosition));
		}

		protected override void UpdatePositionButton()
		{
			// Does nothing until OnInitialized has assigned the arrow anchor.
			if (!(ArrowRectTransformAnchor == null))
			{
				Vector3 basePosition = _worldMapSystem.GetClosestGlobalInfinitePosition(_worldMapSystem.PlayerBasePosition) + _playerBaseOffset;
				UpdatePositionButton(GetNormalizedPosition(basePosition));
				_button.position = _attachPoint.position;
				if (Camera.main != null)
				{
					int cullingMask = Camera.main.cullingMask;
					Ray ray = Camera.main.ScreenPointToRay(ArrowRectTransformAnchor.position);
					// The ray runs from the camera through the arrow's position with no length
					// limit, filtered by the camera's culling mask.
					RaycastHit[] hits = Physics.RaycastAll(ray, float.PositiveInfinity, cullingMask);
					int i = 0;
					for (int hitCount = hits.Length; i < hitCount; i++)
					{
						// Only hits carrying a RegionSection count, and the first such hit in
						// array order sets the label and ends the loop. With no such hit, the
						// label keeps its old text.
						if (!(hits[i].transform.GetComponent<RegionSection>() != null))
						{
							continue;
						}
						LabelWidget labelWidget = DistanceLabel.As<LabelWidget>();
						if (labelWidget != null)
						{
							float distance = Vector3.Distance(hits[i].point, basePosition);
							// Mathf.RoundToInt rounds halves to even, so 12.5 shows 12 and 37.6
							// shows 38.
							labelWidget.SetText(Mathf.RoundToInt(distance).ToString());
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Pulls a point that lies beyond the visible region's diagonal length from
		/// CurrentGlobalPosition back to exactly that length, in the same direction. Example: a 30
		/// by 40 region has squared diagonal 2500, so a base 100 units away is moved to 50 units
		/// away, while one 40 units away is returned unchanged.
		/// </summary>
		private Vector3 GetNormalizedPosition(Vector3 objectPosition)
		{
			float squaredDiagonal = _worldMapSystem.VisibleRegion.width * _worldMapSystem.VisibleRegion.width + _worldMapSystem.VisibleRegion.height * _worldMapSystem.VisibleRegion.height;
			if ((objectPosition - _worldMapSystem.CurrentGlobalPosition).sqrMagnitude > squaredDiagonal)
			{
				return _worldMapSystem.CurrentGlobalPosition + (objectPosition - _worldMapSystem.CurrentGlobalPosition).normalized * Mathf.Sqrt(squaredDiagonal);
			}
			return objectPosition;
		}
	}
}
