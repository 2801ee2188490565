/*
 * Highlights the widget whose WodId matches _entry, polling through FindCorrectTarget until such a
 * widget shows up among the targets. Begin returns without ending, and End runs only once a match
 * is highlighted.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {

	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/HighlightEntry")]
	public class HighlightEntryTutorialInstruction : HighlightWidgetInstruction {
		[SerializeField]
		private WodIdAsset _entry;
		protected override void BeginWithTargets(Widget[] targets) {
			Systems.Get<UpdatesSystem>().StartCoroutine(FindCorrectTarget(this, targets, FindTargetFunction));
		}

		/// <summary>
		/// Returns true at the first IHasWodId widget with the matching id, after highlighting it.
		/// Widgets without that interface are skipped.
		/// </summary>
		private bool FindTargetFunction(Widget[] widgets) {
			for (int i = 0; i < widgets.Length; i++) {
				var widget = widgets[i];
				IHasWodId hasWodIdTarget = widget as IHasWodId;
				if (hasWodIdTarget != null) {
					if (hasWodIdTarget.GetWodId() == _entry.Id) {
						PerformAction(widget);
						return true;
					}
				}
			}

			return false;
		}

		private void PerformAction(Component targetWidget) {
			ShowHighlight(targetWidget.transform);
			End();
		}
	}
}
