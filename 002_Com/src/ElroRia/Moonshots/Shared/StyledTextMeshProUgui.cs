using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// The styled text of labels, over the TextMeshProUGUI on the same object. A text style sets
    /// its font size and upper-casing; SetText localizes.
    /// </summary>
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class StyledTextMeshProUgui : MonoBehaviour, IStyledTextComponent
    {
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
            get { return Label.fontSize; }
            set { Label.fontSize = value; }
        }

        public bool SupportRichText
        {
            get { return Label.richText; }
            set { Label.richText = value; }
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
