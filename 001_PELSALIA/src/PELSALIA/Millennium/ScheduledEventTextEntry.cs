/*
 * Shows one line of styled text over a coloured background with layout padding. ApplyParameters
 * sets the style, text, background and padding in that order, and it runs both at initialization
 * and on each data change. Each setter writes its value into the model and then onto the matching
 * component, so the model keeps in step with what is shown.
 */
namespace PELSALIA.Millennium
{
    using System;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;
    using UnityEngine.UI;

    using Object = UnityEngine.Object;

    [Serializable]
    public class ScheduledEventTextEntry : Widget<ScheduledEventTextEntryParameters>
    {
        [SerializeField]
        [SerializedInterface(typeof(IStyledTextComponent))]
        private Object _label = null;

        [SerializeField]
        private ImageMoonshots _backgroundImage = null;

        [SerializeField]
        private LayoutGroup _layoutGroup = null;

        /// <summary>
        /// The serialized object is cast on each access; an object that does not implement
        /// IStyledTextComponent throws InvalidCastException here.
        /// </summary>
        private IStyledTextComponent StyledTextComponent => (IStyledTextComponent)this._label;

        protected override IPromise InitializeData()
        {
            // Nothing is spawned, so the promise resolves at once.
            this.ApplyParameters(this.Model);
            return Promise.Resolved();
        }

        public override void ApplyParameters(ScheduledEventTextEntryParameters parameters)
        {
            // A non-null LocalizationKey wins. When both a key and LocalizedText are set, the
            // key's text is shown and LocalizedText is ignored.
            var localizedText = parameters.LocalizationKey != null ? parameters.LocalizationKey.Text() : parameters.LocalizedText;
            this.SetTextStyle(parameters.TextStyle);
            this.SetText(localizedText);
            this.SetBackgroundColor(parameters.BackgroundColor);
            this.SetPadding(parameters.Padding);
        }

        public void SetText(string localizedText)
        {
            // The model keeps the text as given; upper-casing applies only to what is displayed.
            this.Model.LocalizedText = localizedText;
            // TextStyle must already be set, because it is read here and ApplyParameters sets the
            // style before the text.
            this.StyledTextComponent.Text = (this.Model.TextStyle.UpperCase)
                                                ? localizedText.ToUpper()
                                                : localizedText;
        }

        public void SetTextStyle(TextStyleConfig textStyle)
        {
            this.Model.TextStyle = textStyle;
            this.StyledTextComponent.SetTextStyle(textStyle);
        }

        public void SetBackgroundColor(ColorReference color)
        {
            this.Model.BackgroundColor = color;
            this._backgroundImage.ColorReference = color;
        }

        public void SetPadding(RectOffset padding)
        {
            this.Model.Padding = padding;
            this._layoutGroup.padding = padding;
        }

        protected override IPromise OnDataChanged()
        {
            // The whole model is reapplied, including the text from LocalizationKey when one is
            // set.
            this.ApplyParameters(this.Model);

            return base.OnDataChanged();
        }
    }
}
