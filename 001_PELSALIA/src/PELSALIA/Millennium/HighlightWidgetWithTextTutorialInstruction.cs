/*
 * Highlights the first target widget whose IHasText localization key equals _localizationKey,
 * polling through FindCorrectTarget until one appears. It ends only after highlighting it.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {
	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/HighlightWidgetWithText")]
	public class HighlightWidgetWithTextTutorialInstruction : HighlightWidgetInstruction {
		[SerializeField]
		private LocalizationKey _localizationKey;

		protected override void BeginWithTargets(Widget[] targets) {
			Systems.Get<UpdatesSystem>().StartCoroutine(FindCorrectTarget(this, targets, FindTargetFunction));
		}

		private bool FindTargetFunction(Widget[] widgets) {
			for (int i = 0; i < widgets.Length; i++) {
				var widget = widgets[i];
				IHasText hasTextTarget = widget as IHasText;
				// With a null _localizationKey, the first widget matches whatever its type.
				if ((hasTextTarget != null && hasTextTarget.LocalizationKey == _localizationKey) || _localizationKey == null) {
					PerformAction(widget);
					return true;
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
