// Engine stand-in: TMPro text components (TextMeshPro UI text): they hold their text and settings.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	/// <summary>
	/// textInfo is reparsed on each read and holds only link ids, with none of TextMeshPro's layout
	/// data.
	/// </summary>
	public enum TextOverflowModes
	{
		Overflow = 0,
		Ellipsis = 1,
		Masking = 2,
		Truncate = 3,
		ScrollRect = 4,
		Page = 5,
		Linked = 6
	}

	public abstract class TMP_Text : MaskableGraphic
	{
		[SerializeField] string m_text = "";
		[SerializeField] TextOverflowModes m_overflowMode;
		[SerializeField] float m_fontSize = 36f;
		[SerializeField] bool m_isRichText = true;

		public virtual string text { get => m_text; set => m_text = value ?? ""; }
		public TextOverflowModes overflowMode { get => m_overflowMode; set => m_overflowMode = value; }
		public float fontSize { get => m_fontSize; set => m_fontSize = value; }
		public bool richText { get => m_isRichText; set => m_isRichText = value; }

		public void SetText(string text) => this.text = text;
		public TMP_TextInfo textInfo => TMP_TextUtilities.Parse(m_text);
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}
}
