/*
 * Behaviour-tree action that highlights a transform produced by an earlier task, optionally moving
 * the camera to it first. It fails only when no transform is set; otherwise it sends the camera
 * and highlight events and succeeds without waiting for them.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions.WorldMap
{
	/// <summary>
	/// Highlights the world map object given by InputTransformToHighlight
	/// </summary>
	[TaskCategory("WorldMap/WorldObjects")]
	[TaskDescription("Highlights a world map object asuming we are on the map already. Focuses the camera on the object if desired")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Highlight.png")]
	public class HighlightWorldMapObjectTask : Action
	{
		public SharedTransform InputTransformToHighlight;

		[Tooltip("Indicate if we should focus the camera on the object with id")]
		public bool InputFocusOnObject;

		[Tooltip("Forces the highlight to be placed in a given mask, leave unassigned to use default layer")]
		public ShowHighlightEvent.ForceHighlightLayerType InputForceLayerMask;

		public float InputHighlightPaddingMultiplier = 1f;

		public override TaskStatus OnUpdate()
		{
			var desiredTransform = this.InputTransformToHighlight.Value;

			// Unity's null check also treats a destroyed transform as null, so a stale reference
			// fails here instead of being highlighted.
			if (desiredTransform == null)
			{
				return TaskStatus.Failure;
			}

			if (InputFocusOnObject)
			{
				// The follow target takes the transform's current position plus whether its own
				// GameObject is active, ignoring the active state of its parents.
				var followTarget = new WorldmapCameraFollowEmptyObject(desiredTransform.position, desiredTransform.gameObject.activeSelf);
				EventsManager.SendEvent(new WorldMapCameraFollowEvent().Set(followTarget));
			}

			var showHighlightEvent = new ShowHighlightEvent()
				.Set(desiredTransform)
				.SetShouldDisplayHint(false)
				.SetForcedLayerOfHighlight(InputForceLayerMask)
				.SetPaddingFor3DHighlight(InputHighlightPaddingMultiplier);

			EventsManager.SendEvent(showHighlightEvent);

			return TaskStatus.Success;
		}
	}
}
