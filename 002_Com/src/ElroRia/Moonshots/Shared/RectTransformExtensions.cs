/*
 * Builds a Rect from a RectTransform's world corners, with y measured down from the top of the
 * screen.
 */
namespace ElroRia.Moonshots.Shared
{
	using UnityEngine;

	public static class RectTransformExtensions
	{
		public static Rect ScreenRect(this RectTransform rectTransform)
		{
			var worldCorners = new Vector3[4];
			rectTransform.GetWorldCorners(worldCorners);

			// Corners come bottom-left, top-left, top-right, so the top edge is flipped against
			// Screen.height.
			return new Rect(worldCorners[0].x, Screen.height - worldCorners[1].y, worldCorners[2].x - worldCorners[0].x, worldCorners[2].y - worldCorners[0].y);
		}
	}
}
