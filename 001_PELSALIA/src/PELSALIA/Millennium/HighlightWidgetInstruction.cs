/*
 * Shared base for widget highlights. ShowHighlight sends one ShowHighlightEvent with the hint
 * text, alignment, margin and hand settings. End registers a revert that removes the highlight.
 * FindCorrectTarget lets subclasses poll until the right widget appears.
 */
using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using WaitForSeconds = UnityEngine.WaitForSeconds;

namespace PELSALIA.Millennium {
	/// <summary>
	/// Highlights a widget, optionally pointing at it with a hand
	/// </summary>
	public abstract class HighlightWidgetInstruction : ApplyWidgetStateTutorialInstruction {
		/// <summary>
		/// Seconds between checks in FindCorrectTarget.
		/// </summary>
		private const float WAIT_TO_FIND_CORRECT_TARGET = 0.25f;
		
		[SerializeField, Header("Apply Effect to Specific Element")]
		protected LocalizationKey _hintLocalizationKey;

		[SerializeField] protected TutorialHint.HorizontalAlign HintHorizontalAlign;
		[SerializeField] protected TutorialHint.VerticalAlign HintVerticalAlign;
		[SerializeField] protected TutorialUIHighlightMargin HighlightMargin;
		[SerializeField] protected float HandRotation;
		[SerializeField] protected bool ShouldDisplayHand = true;

		protected HighlightWidgetInstruction() { }

		protected void ShowHighlight(Transform transform) {
			EventsManager.SendEvent<ShowHighlightEvent>(new ShowHighlightEvent()
				.Set(transform, _hintLocalizationKey)
				.SetHintHorizontalAlign(HintHorizontalAlign)
				.SetHintVerticalAlign(HintVerticalAlign)
				.SetHighlightMargin(HighlightMargin)
				.SetShouldDisplayHandWithRotation(ShouldDisplayHand, HandRotation)
			);
		}

		/// <summary>
		/// base.End runs first, so the removal callback is added after the step has ended.
		/// </summary>
		public override void End() {
			base.End();
			AddRevertCallback(() => {
				EventsManager.SendEvent<RemoveTutorialHighlightEvent>(new RemoveTutorialHighlightEvent());
			});
		}

		/// <summary>
		/// Loops until findTargetFunction returns true, with no attempt limit, and that function is
		/// what shows the highlight. Example: if the match comes on the third check, the loop waits
		/// 0.25 s and refreshes twice, highlights, then waits once more, ending at about 0.75 s.
		/// </summary>
		protected internal static System.Collections.IEnumerator FindCorrectTarget<T>(T tutorialInstruction, Widget[] targets,
			Func<Widget[], bool> findTargetFunction) where T : ApplyWidgetStateTutorialInstruction {
			WaitForSeconds waitForSeconds = new WaitForSeconds(WAIT_TO_FIND_CORRECT_TARGET);
			bool isTargetFound = false;
			do {
				// Null or empty targets skip the check and only wait for a refresh.
				if (targets != null && targets.Length > 0) {
					isTargetFound = findTargetFunction.Invoke(targets);
				}

				yield return waitForSeconds;
				if (!isTargetFound) {
					targets = tutorialInstruction.GetTargetsOrNull();
				}
			} while (!isTargetFound);
		}
	}
}
