/*
 * Settings for InputFieldWidget: content and line type, character limit, read-only flag, label
 * parameters for the starting text, background color, placeholder key, and callbacks for value
 * changes and end of edit.
 */
namespace ElroRia.Moonshots.Shared
{
    using System;
    using UnityEngine.UI;

    [Serializable]
    public class InputFieldParameters : WidgetParameters, IWidgetModel
    {
        public Action<string> OnValidateAction { get; set; }
        public Action<string> OnEndEditAction { get; set; }
        public InputField.ContentType ContentType;
        public InputField.LineType LineType;
        public LabelParameters InputFieldText;
        public ColorReference BackgroundColor;
        public LocalizationKey PlaceholderLocKey;
        public int CharacterLimit;
        public bool ReadOnly;
    }
}
