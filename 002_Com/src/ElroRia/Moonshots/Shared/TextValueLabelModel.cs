/*
 * Label and value strings for TextValueLabel, fixed at construction; the parameterless constructor
 * sets both to empty strings rather than null.
 */
namespace ElroRia.Moonshots.Shared
{
    public class TextValueLabelModel : IWidgetModel
    {
        public string Text { get; private set; }
        public string Value { get; private set; }

        public TextValueLabelModel(string text, string value)
        {
            Text = text;
            Value = value;
        }

        public TextValueLabelModel()
        {
            Text = string.Empty;
            Value = string.Empty;
        }
    }
}
