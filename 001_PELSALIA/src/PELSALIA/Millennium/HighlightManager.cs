/*
 * Shows one tutorial highlight at a time in response to events. A RectTransform target gets a UI
 * highlight, and any other transform gets a convoy, wall or world highlight, each with an optional
 * hint widget and hand pointer. Every show first tears down the previous highlight through
 * RemoveCurrentHighlight, which stops the timer, drops cancel listeners, disposes the hint and
 * disables all visuals. A positive display time starts a coroutine that removes the highlight
 * later, and explicit remove events are ignored while it is pending. Hint widgets load
 * asynchronously, so a request counter discards widgets that arrive after their highlight was
 * replaced.
 */
using System.Collections;
using PELSALIA.MoonshotsShared;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Millenium.Buildings;
using ElroRia.Moonshots.Millenium.Buildings.City;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace PELSALIA.Millennium
{
	public class HighlightManager : MonoBehaviour
	{
		[SerializeField]
		private TutorialUIHighlight _highlight;
		[SerializeField]
		private TutorialWorldHighlight _worldHighlight;
		[SerializeField]
		private TutorialConvoyHighlight _convoyHighlight;
		[SerializeField]
		private TutorialHandAccent _handAccent;
		[SerializeField]
		private TutorialHint _tutorialHint;
		[SerializeField]
		private WallHighlight _wallHighlight;

		/// <summary>
		/// The hint widget now on screen. It is assigned only when an async load finishes for the
		/// still-current request, and it is disposed on removal.
		/// </summary>
		private Widget _tutorialHintInstance;
		/// <summary>
		/// Generation counter that every removal increments. A hint load compares it with the value
		/// captured at request time to tell whether its highlight is gone.
		/// </summary>
		private int _hintRequestId;
		/// <summary>
		/// Non-null while a timed highlight is active, including during the hint's reverse
		/// animation. OnRemoveTutorialHighlightEvent checks it to refuse early removal.
		/// </summary>
		private WaitForSeconds _waitForSecondsToHideDisplay;
		/// <summary>
		/// Event types subscribed for early cancellation, kept so that exactly these can be
		/// unsubscribed later.
		/// </summary>
		private Type[] _listeningToEventTypeToCancel;

		private void Awake()
		{
			this.Listeners().Add<ShowHighlightEvent>(OnShowTutorialHighlightEvent)
							.Add<RemoveTutorialHighlightEvent>(OnRemoveTutorialHighlightEvent)
							.Add<ConnectionLostEvent>(OnConnectionLostEvent);
		}

		private void OnDestroy()
		{
			// Cancel listeners were added through EventsManager.AddTypedListener rather than
			// this.Listeners(), so they are removed separately here.
			RemoveCancelTypedHighlight();
			this.Listeners().RemoveAll();
		}

		private void OnShowTutorialHighlightEvent(ShowHighlightEvent eventData)
		{
			// Clearing first keeps a single highlight alive and invalidates any hint still loading
			// for the previous one.
			RemoveCurrentHighlight();

			// Zero or negative seconds means the highlight stays until an event removes it.
			if (eventData.SecondsToDisplay > 0)
			{
				ScheduleHighlightRemoval(eventData);
			}

			// A RectTransform target takes the UI path. Any other Transform is treated as a scene
			// object.
			RectTransform targetAsRect = eventData.Target as RectTransform;
			if (targetAsRect != null)
			{
				_highlight.ShowHighlight(targetAsRect, eventData.HighlightMargin);

				// The hand appears only together with a hint, and only if ShouldDisplayHand is
				// also set.
				if (eventData.ShouldDisplayHint)
				{
					DisplayHintOnUi(eventData, targetAsRect);
					DisplayHandOnUi(eventData, targetAsRect);
				}
			}
			else
			{
				GameObject anchor = HighlightWorldObject(eventData);

				// The world hint is positioned from the anchor, so without one neither the hint
				// nor the hand appears.
				if (anchor != null && eventData.ShouldDisplayHint)
				{
					TutorialHintParameters parameters = TutorialHintParameters.CreateFrom(eventData);

					DisplayHintOnWorldObject(parameters, anchor);
					DisplayHandOnWorldObject(eventData);
				}
			}
		}

		private void ScheduleHighlightRemoval(ShowHighlightEvent eventData)
		{
			// Assigning this also marks the highlight as timed, so explicit remove events are
			// ignored until it ends.
			_waitForSecondsToHideDisplay = new WaitForSeconds(eventData.SecondsToDisplay);
			if (eventData.CancelHighlightOnEvent != null)
			{
				_listeningToEventTypeToCancel = eventData.CancelHighlightOnEvent;
				if (_listeningToEventTypeToCancel != null)
				{
					foreach (var type in _listeningToEventTypeToCancel)
					{
						// Any one of these events ends the highlight early through the same
						// removal path the timer uses.
						EventsManager.AddTypedListener(type, OnCancelTimedHighlightReceived);
					}
				}
			}
			StartCoroutine(RemoveHighlightAfterSeconds());
		}

		private IEnumerator RemoveHighlightAfterSeconds ()
		{
			if (_waitForSecondsToHideDisplay != null)
			{
				yield return _waitForSecondsToHideDisplay;
			}

			// Without a hint the timer removes the highlight straight away.
			if (_tutorialHintInstance != null)
			{
				// When a hint exists, the playable that started with the widget is run backwards.
				// The highlight is removed only when that finishes, so the hint animates out
				// instead of vanishing.
				PlayableMoonshots tutorialMoonshots = GetMainPlayableOnHint();

				if (tutorialMoonshots)
				{
					tutorialMoonshots.PlayBackward(() => OnCancelTimedHighlightReceived());
				}
				else
				{
					OnCancelTimedHighlightReceived();
				}
			}
			else
			{
				OnCancelTimedHighlightReceived();
			}
		}

		private PlayableMoonshots GetMainPlayableOnHint ()
		{
			// Returns the first playable in the hint's layout that is flagged to play on widget
			// initialisation. It returns null if the hint component or such a playable is missing.
			TutorialHint tutorialHint = _tutorialHintInstance.GetComponent<TutorialHint>();
			if (tutorialHint != null)
			{
				PlayableMoonshots[] playables = tutorialHint.GetComponentsInLayout<PlayableMoonshots>();

				if (playables != null)
				{
					for (int i = 0; i < playables.Length; i++)
					{
						PlayableMoonshots playableMoonshots = playables[i];

						if (playableMoonshots.ShouldPlayOnWidgetInitialized)
						{
							return playableMoonshots;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The optional parameter lets this one method serve both as a typed event listener and as
		/// a plain callback from the timer.
		/// </summary>
		private void OnCancelTimedHighlightReceived (IGameEvent eventData = null)
		{
			RemoveCurrentHighlight();
		}

		private void RemoveCancelTypedHighlight()
		{
			// Nulling the array after unsubscribing turns a second call into a no-op.
			if (_listeningToEventTypeToCancel != null)
			{
				foreach (var type in _listeningToEventTypeToCancel)
				{
					EventsManager.RemoveTypedListener(type, OnCancelTimedHighlightReceived);
				}
				_listeningToEventTypeToCancel = null;
			}
		}

		private void DisplayHandOnWorldObject(ShowHighlightEvent eventData)
		{
			if (eventData.ShouldDisplayHand)
			{
				SetHandRotation(eventData.HandRotation);
				_handAccent.ShowAccent(eventData.Target);
			}
		}

		private GameObject HighlightWorldObject(ShowHighlightEvent eventData)
		{
			// Returns the anchor for the world hint, taken from whichever world highlight was
			// shown.
			switch (Get3DHighlightType(eventData))
			{
				case Highlight3DType.Convoy:
					_convoyHighlight.ShowHighlight(eventData.Target);
					return _convoyHighlight.GetAnchor();
				case Highlight3DType.BaseWall:
					_wallHighlight.ShowHighlight(eventData.Target);
					return _wallHighlight.GetAnchor();
				case Highlight3DType.WorldElement:
					_worldHighlight.ShowHighlight(eventData.Target, eventData.ForceLayerOfHighlight, eventData.PaddingOn3DHighlight);
					return _worldHighlight.GetAnchor();
			}

			return null;
		}

		private void DisplayHintOnUi(ShowHighlightEvent eventData, RectTransform rectTransform)
		{
			// Top alignment raises the hint by the top margin, and any other alignment lowers it
			// by the bottom margin. With Top=20 and Bottom=10 the offset is 20 or -10, so the hint
			// clears the padded edge of the highlight.
			float verticalOffset = (eventData.HintVerticalAlign == TutorialHint.VerticalAlign.Top ? eventData.HighlightMargin.Top :
				-eventData.HighlightMargin.Bottom);
	
			TutorialHintParameters parameters = TutorialHintParameters.CreateFrom(eventData);

			DisplayHintOnUiElement(rectTransform, parameters, verticalOffset);
		}

		private void DisplayHandOnUi(ShowHighlightEvent eventData, RectTransform rectTransform)
		{
			if (eventData.ShouldDisplayHand)
			{
				SetHandRotation(eventData.HandRotation);
				_handAccent.ShowAccent(rectTransform);
			}
		}

		private void SetHandRotation(float handRotationDegrees)
		{
			_handAccent.SetRotation(handRotationDegrees);
		}

		private Highlight3DType Get3DHighlightType(ShowHighlightEvent eventData)
		{
			Transform targetAsTransform = eventData.Target;
			// Target must be non-null. A convoy component takes precedence over the building
			// check.
			if (targetAsTransform.GetComponent<MarchVehicleMilitaryComponent>() != null)
			{
				return Highlight3DType.Convoy;
			}
			else
			{
				BuildingSlotView buildingSlotView = targetAsTransform.GetComponent<BuildingSlotView>();

				if (buildingSlotView != null && buildingSlotView.CurrentBuildingWod != null)
				{
					// A slot counts as a wall only when its current building's characteristic
					// equals the fence characteristic. An empty slot or any other building falls
					// through to WorldElement.
					int fenceId = Systems.Get<MillenniumBuildingSystem>().Helper.FenceCharacteristicId.Id;

					if (buildingSlotView.CurrentBuildingWod.CharacteristicId == fenceId)
					{
						return Highlight3DType.BaseWall;
					}
				}
			}

			return Highlight3DType.WorldElement;
		}

		private void OnConnectionLostEvent(ConnectionLostEvent eventData)
		{
			RemoveCurrentHighlight();
		}

		private void OnRemoveTutorialHighlightEvent(RemoveTutorialHighlightEvent eventData = null)
		{
			// While a timed highlight is pending, explicit removal is skipped. This also applies
			// to the remove event that TutorialReverter sends at tutorial end.
			if (_waitForSecondsToHideDisplay == null)
			{
				RemoveCurrentHighlight();
			}
		}

		private void RemoveCurrentHighlight()
		{
			// Stops the timer first so an old coroutine cannot later remove a newer highlight.
			StopAllCoroutines();
			RemoveCancelTypedHighlight();
			_waitForSecondsToHideDisplay = null;
			// Any hint load still in flight sees the changed id and disposes its widget instead of
			// showing it.
			_hintRequestId++;

			if (_tutorialHintInstance != null)
			{
				_tutorialHintInstance.Dispose();
				_tutorialHintInstance = null;
			}

			StopHighlighting();
		}

		private void DisplayHintOnUiElement(RectTransform rectTransform, TutorialHintParameters hintParameters, float yOffset)
		{
			// Captured before the async load so the callback can tell whether the highlight was
			// removed or replaced in the meantime.
			int requestId = _hintRequestId;
			AssetProvider.GetWidget(_tutorialHint, hintParameters, rectTransform).Then((Widget widget) => 
			{
				if (requestId != _hintRequestId)
				{
					widget.Dispose();
					return;
				}
				_tutorialHintInstance = widget;
				RectTransform hintRectTransform = widget.GetComponent<RectTransform>();

				// Anchoring at y=1 or y=0 pins the hint to the centre of the top or bottom edge of
				// its parent rect. The anchored position then shifts it by the vertical offset.
				int alignValue = (hintParameters.HintVerticalAlign == TutorialHint.VerticalAlign.Top) ? 1 : 0;
				hintRectTransform.anchorMin = new Vector2(0.5f, alignValue);
				hintRectTransform.anchorMax = new Vector2(0.5f, alignValue);
				hintRectTransform.anchoredPosition = new Vector2(0, yOffset);
			}, null);

		}

		private void DisplayHintOnWorldObject(TutorialHintParameters hintParameters, GameObject anchor)
		{
			// Converts the anchor to screen pixels, then divides by the canvas scale to get canvas
			// units. At a scale of 2, a screen point of (800, 400) becomes (400, 200). Only the x
			// scale is used for both axes, and Camera.main must exist.
			Vector3 position = Camera.main.WorldToScreenPoint(anchor.transform.position);

			position /= GetComponentInParent<CanvasScaler>().transform.lossyScale.x;

			int requestId = _hintRequestId;
			AssetProvider.GetWidget(_tutorialHint, hintParameters.SetPosition(position), transform).Then((Widget widget) =>
			{
				if (requestId != _hintRequestId)
				{
					widget.Dispose();
					return;
				}
				_tutorialHintInstance = widget;
			}, null);
		}

		private void StopHighlighting()
		{
			// Disables every highlight kind, whichever one is active, so callers need not track
			// which was shown.
			_highlight.Disable();
			_worldHighlight.Disable();
			_handAccent.Disable();
			_convoyHighlight.Disable();
			_wallHighlight.Disable();
		}

		private enum Highlight3DType
		{ 
			Convoy,
			BaseWall,
			WorldElement,
		}
	}
}
