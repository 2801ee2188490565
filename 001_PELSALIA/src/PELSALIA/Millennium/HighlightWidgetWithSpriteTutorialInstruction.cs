/*
 * Highlights the first target widget whose IHasSprite sprite equals _sprite, polling through
 * FindCorrectTarget until one appears. End runs only after the highlight.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Widget = ElroRia.Moonshots.Shared.Widget;

namespace PELSALIA.Millennium {
	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/HighlightWidgetWithSprite")]
	public class HighlightWidgetWithSpriteTutorialInstruction : HighlightWidgetInstruction {
		[SerializeField]
		private Sprite _sprite;

		protected override void BeginWithTargets(Widget[] targets) {
			Systems.Get<UpdatesSystem>().StartCoroutine(FindCorrectTarget(this, targets, FindTargetFunction));
		}

		private bool FindTargetFunction(Widget[] widgets) {
			for (int i = 0; i < widgets.Length; i++) {
				var widget = widgets[i];
				IHasSprite hasSpriteTarget = widget as IHasSprite;
				// A null _sprite matches the first widget in the array, even one without
				// IHasSprite.
				if ((hasSpriteTarget != null && hasSpriteTarget.Sprite == _sprite) || _sprite == null) {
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
