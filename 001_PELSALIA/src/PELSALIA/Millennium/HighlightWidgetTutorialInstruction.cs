using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {
	/// <summary>
	/// Highlights the widget detected by the tutorial manager
	/// </summary>
	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/HighlightWidget")]
	public class HighlightWidgetTutorialInstruction : HighlightWidgetInstruction {
		/// <summary>
		/// Highlights the first target only; with no targets it ends without a highlight.
		/// </summary>
		protected override void BeginWithTargets(Widget[] targets) {
			if (targets.Length > 0) {
				ShowHighlight(targets[0].transform);
			}
			End();
		}
	}
}
