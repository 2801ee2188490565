/*
 * Hides the HUD header while screens are open: the first opened screen sets the CanvasGroup alpha
 * to 0 and the last closed one restores it to 1. Only alpha changes, and the listeners are removed
 * on destroy.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Hud.Widgets.HudHeader
{
	[RequireComponent(typeof(CanvasGroup))]
	public class HudHeaderViewControl : MonoBehaviour
	{
		private CanvasGroup _canvasGroup;

		private void Awake()
		{
			_canvasGroup = GetComponent<CanvasGroup>();
			this.Listeners()
				.Add<FirstScreenOpened>(OnFirstScreenOpened)
				.Add<LastScreenClosed>(OnLastScreenClosed);
		}

		private void OnLastScreenClosed(LastScreenClosed eventData)
		{
			_canvasGroup.alpha = 1;
		}

		private void OnFirstScreenOpened(FirstScreenOpened eventData)
		{
			_canvasGroup.alpha = 0;
		}

		private void OnDestroy()
		{
			this.Listeners().RemoveAll();
		}
	}
}
