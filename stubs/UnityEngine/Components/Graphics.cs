// Engine stand-in: UnityEngine.Graphics and GUI: there is no screen; the render target is kept
// as state and immediate-mode buttons are never pressed.
namespace UnityEngine
{
	public static class Graphics
	{
		public static Rendering.GraphicsTier activeTier { get; set; } = Rendering.GraphicsTier.Tier1;

		public static void SetRenderTarget(RenderTexture rt) => RenderTexture.active = rt;

		public static void DrawTexture(Rect screenRect, Texture texture) { }

		public static void DrawTexture(Rect screenRect, Texture texture, Material mat) { }
	}

	public static class GUI
	{
		public static bool Button(Rect position, string text) => false;
	}
}
