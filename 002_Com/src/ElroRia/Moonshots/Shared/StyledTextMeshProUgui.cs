using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// The styled text of labels, over the TextMeshProUGUI on the same object; it keeps the font
    /// size and rich-text flag itself. A text style sets the font size and upper-casing; SetText
    /// localizes.
    /// </summary>
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class StyledTextMeshProUgui : MonoBehaviour, IStyledTextComponent
    {
        [SerializeField]
        private float _fontSize;

        [SerializeField]
        private bool _supportRichText;

        private TextMeshProUGUI _label;
        private bool _upperCase;

        private TextMeshProUGUI Label
        {
            get
            {
                if (_label == null)
                {
                    _label = GetComponent<TextMeshProUGUI>();
                }
                return _label;
            }
        }

        public string Text
        {
            get { return Label.text; }
            set { Label.text = _upperCase && value != null ? value.ToUpper() : value; }
        }

        public Color Color
        {
            get { return Label.color; }
            set { Label.color = value; }
        }

        public bool Active
        {
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }

        public float FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }

        public bool SupportRichText
        {
            get { return _supportRichText; }
            set { _supportRichText = value; }
        }

        public bool IsRaycastTarget
        {
            get { return Label.raycastTarget; }
            set { Label.raycastTarget = value; }
        }

        /// <summary>
        /// Shows the text of the localization key, formatted with the arguments.
        /// </summary>
        public void SetText(string textId, params object[] args)
        {
            Text = Systems.Get<LocalizationSystem>().Text(textId, args);
        }

        public void SetTextStyle(TextStyleConfig textStyle)
        {
            _upperCase = textStyle.UpperCase;
            FontSize = textStyle.FontSize;
            Text = Text;
        }

        public Graphic GetGraphics()
        {
            return Label;
        }
    }
}
