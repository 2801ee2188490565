// Engine stand-in: the UI root components (Canvas, CanvasGroup, CanvasRenderer); state only, no drawing.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		[SerializeField] bool m_OverrideSorting;

		public bool overrideSorting { get => m_OverrideSorting; set => m_OverrideSorting = value; }

		/// <summary>The screen area the canvas covers: the whole screen.</summary>
		public Rect pixelRect => new Rect(0f, 0f, Screen.width, Screen.height);
	}

	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField] float m_Alpha = 1f;
		[SerializeField] bool m_Interactable = true;
		[SerializeField] bool m_BlocksRaycasts = true;

		public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
		public bool interactable { get => m_Interactable; set => m_Interactable = value; }
		public bool blocksRaycasts { get => m_BlocksRaycasts; set => m_BlocksRaycasts = value; }
	}

	public sealed class CanvasRenderer : Component
	{
		/// <summary>The material the object's UI graphic draws with.</summary>
		public Material GetMaterial() => GetComponent<UI.Graphic>()?.materialForRendering;
	}
}
