/*
 * Stores undo actions registered through AddTutorialRevertEvent, each tagged with revert-mode
 * flags. When dialogs or screens close, or an instruction, step, stage or the whole tutorial ends,
 * each handler passes one mode to Revert. Revert runs and drops every stored action whose flags
 * include that mode.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	public class TutorialReverter : MonoBehaviour
	{
		/// <summary>
		/// Pending reverts in registration order. Each entry stays until a matching Revert runs it.
		/// </summary>
		private List<TutorialRevertInstruction> _reverts = new List<TutorialRevertInstruction>();

		private void Awake()
		{
			this.Listeners().Add<AddTutorialRevertEvent>(OnAddTutorialRevertEvent)
			.Add<DialogClosed>(OnDialogClosed)
			.Add<BeforeScreenClosed>(OnBeforeScreenClosed)
			.Add<TutorialInstructionEndedEvent>(OnTutorialInstructionEndedEvent)
			.Add<TutorialStepEndedEvent>(OnTutorialStepEndedEvent)
			.Add<TutorialStageEndedEvent>(OnTutorialStageEndedEvent)
			.Add<TutorialEndedEvent>(OnTutorialEndedEvent)
			.Add<RevertTutorialInstructionsAfterUserIsPlayingEvent>(OnRevertTutorialInstructionsAfterUserIsPlayingEventReceived);
		}

		private void OnAddTutorialRevertEvent(AddTutorialRevertEvent eventData)
		{
			_reverts.Add(new TutorialRevertInstruction() { Action = eventData.Action, RevertMode = eventData.RevertMode });
		}

		private void OnDialogClosed(DialogClosed eventData)
		{
			Revert(TutorialRevertMode.DialogClose);
		}

		private void OnBeforeScreenClosed(BeforeScreenClosed eventData)
		{
			Revert(TutorialRevertMode.ScreenClose);
		}

		private void OnTutorialInstructionEndedEvent(TutorialInstructionEndedEvent eventData)
		{
			Revert(TutorialRevertMode.InstructionEnd);
		}

		private void OnTutorialStepEndedEvent(TutorialStepEndedEvent eventData)
		{
			Revert(TutorialRevertMode.StepEnd);
		}

		private void OnTutorialStageEndedEvent(TutorialStageEndedEvent eventData)
		{
			Revert(TutorialRevertMode.StageEnd);
		}

		private void OnTutorialEndedEvent(TutorialEndedEvent eventData)
		{
			Revert(TutorialRevertMode.TutorialEnd);
		}

		private void OnRevertTutorialInstructionsAfterUserIsPlayingEventReceived(RevertTutorialInstructionsAfterUserIsPlayingEvent eventData)
		{
			Revert(TutorialRevertMode.AfterUserIsPlaying);
		}

		public void Revert(TutorialRevertMode revertMode)
		{
			// At tutorial end, a request to clear the tutorial highlight is sent before any stored
			// action runs.
			if ((revertMode & TutorialRevertMode.TutorialEnd) == TutorialRevertMode.TutorialEnd)
			{
				EventsManager.SendEvent<RemoveTutorialHighlightEvent>(null);
			}

			int revertCount = _reverts.Count;

			// Walking backwards stops RemoveAt from shifting entries not yet visited. It also runs
			// the newest actions first, undoing in reverse order of registration.
			for (int i = revertCount - 1; i >= 0; i--)
			{
				TutorialRevertInstruction revert = _reverts[i];

				// Matches when the stored flags contain every bit of revertMode, so an entry
				// tagged DialogClose|StepEnd runs on either event. A mode with no bits set would
				// match every entry.
				if ((revert.RevertMode & revertMode) == revertMode)
				{
					// Removal follows the call, so an action that throws stays stored and the
					// remaining reverts are skipped.
					revert.Action();
					_reverts.RemoveAt(i);
				}
			}
		}

		private void OnDestroy()
		{
			this.Listeners().RemoveAll();
		}
	}
}
