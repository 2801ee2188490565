/*
 * Serializable data for the lock overlay widget, holding image parameters for the lock icon and
 * for the overlay, plus a slot content type that carries it into a slot.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.UI.Widgets.Shared
{
	[Serializable]
	public class LockOverlayParameters : WidgetParameters
	{
		public ImageParameters LockIconParameters;
		public ImageParameters OverlayImageParameters;

		public LockOverlayParameters()
		{
		}

		public LockOverlayParameters(ImageParameters lockParams, ImageParameters overlayParams)
		{
			LockIconParameters = lockParams;
			OverlayImageParameters = overlayParams;
		}
	}

	[Serializable]
	public class LockOverlaySlotContent : SlotContent
	{
		public LockOverlayParameters Parameters;
	}
}
