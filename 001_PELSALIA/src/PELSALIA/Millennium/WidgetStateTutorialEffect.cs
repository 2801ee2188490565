using PELSALIA.MoonshotsShared;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Default leaves the widget's interactable or visible state as it is; the other values force it.
	/// </summary>
	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/Effects/WidgetState")]
	public class WidgetStateTutorialEffect : ScriptableObject
	{
		public UnavailableCoverTutorialEffect UnavailableCover;
		public Ternary Interactable = Ternary.Default;
		public Ternary Visible = Ternary.Default;
	}
}
