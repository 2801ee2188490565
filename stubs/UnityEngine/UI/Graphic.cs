// Engine stand-in: UnityEngine.UI graphics (Graphic, Image, Text): they hold what is set on them;
// nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] Color m_Color = new Color(1f, 1f, 1f, 1f);
		[SerializeField] Material m_Material;
		[SerializeField] bool m_RaycastTarget = true;

		public virtual Color color { get => m_Color; set => m_Color = value; }
		/// <summary>
		/// When unset, this gives null, unlike Unity, which returns the default UI material.
		/// </summary>
		public virtual Material material { get => m_Material; set => m_Material = value; }
		public virtual Material materialForRendering => material;
		public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
		public RectTransform rectTransform => transform as RectTransform;
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
		public enum Type
		{
			Simple = 0,
			Sliced = 1,
			Tiled = 2,
			Filled = 3
		}

		public enum FillMethod
		{
			Horizontal = 0,
			Vertical = 1,
			Radial90 = 2,
			Radial180 = 3,
			Radial360 = 4
		}

		public enum OriginHorizontal
		{
			Left = 0,
			Right = 1
		}

		public enum OriginVertical
		{
			Bottom = 0,
			Top = 1
		}

		[SerializeField] Sprite m_Sprite;
		[SerializeField] Type m_Type;
		[SerializeField] bool m_PreserveAspect;
		[SerializeField] bool m_FillCenter = true;
		[SerializeField] FillMethod m_FillMethod = FillMethod.Radial360;
		[SerializeField] float m_FillAmount = 1f;
		[SerializeField] int m_FillOrigin;

		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
		public Type type { get => m_Type; set => m_Type = value; }
		public bool preserveAspect { get => m_PreserveAspect; set => m_PreserveAspect = value; }
		public bool fillCenter { get => m_FillCenter; set => m_FillCenter = value; }
		public FillMethod fillMethod { get => m_FillMethod; set => m_FillMethod = value; }
		public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
		public int fillOrigin { get => m_FillOrigin; set => m_FillOrigin = value; }
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";
		[SerializeField] Font m_Font;
		[SerializeField] int m_FontSize = 14;
		[SerializeField] FontStyle m_FontStyle;
		[SerializeField] TextAnchor m_Alignment;

		public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
		public Font font { get => m_Font; set => m_Font = value; }
		public int fontSize { get => m_FontSize; set => m_FontSize = value; }
		public FontStyle fontStyle { get => m_FontStyle; set => m_FontStyle = value; }
		public TextAnchor alignment { get => m_Alignment; set => m_Alignment = value; }

		/// <summary>The width of the text on one line, at about half the font size a character.</summary>
		public float preferredWidth
		{
			// Unity measures the glyphs; here each character counts as half the font size, so a
			// widest line of 3 characters at size 14 gives 21.
			get
			{
				float widest = 0f;
				foreach (var line in m_Text.Split('\n'))
					widest = Mathf.Max(widest, line.Length * m_FontSize * 0.5f);
				return widest;
			}
		}

		public float preferredHeight => m_Text.Split('\n').Length * m_FontSize * 1.2f;
	}
}
