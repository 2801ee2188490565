/*
 * Drives a text component behind IStyledTextComponent from LabelParameters, localizing through
 * LocalizationSystem and upper-casing when the style asks. Text is set either as a key through the
 * SetText overloads, which translate it now and again on each LanguageChangedEvent, or raw through
 * SetTextRaw. isRawText records which was last used, and Model.Text holds the key or the raw
 * string accordingly. Init and data changes both reapply the model through ApplyParameters, and
 * Dispose clears the component.
 */
using System;

using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class LabelWidget : Widget<LabelParameters>
    {
        /// <summary>
        /// Held as a plain Unity object so the inspector can take any component implementing
        /// IStyledTextComponent; StyledTextComp casts it back.
        /// </summary>
        [SerializedInterface(typeof(IStyledTextComponent))]
        [SerializeField]
        protected UnityEngine.Object Label;
        [SerializeField]
        protected bool UpperCase;

        private bool isRawText;

        protected IStyledTextComponent StyledTextComp
        {
            get
            {
                return (IStyledTextComponent)Label;
            }
        }

        protected override void Awake()
        {
            base.Awake();

            // Falls back to an IStyledTextComponent on the same GameObject when none was assigned.
            if (StyledTextComp == null)
            {
                Label = GetComponent<IStyledTextComponent>() as UnityEngine.Object;
            }
        }

        protected override IPromise InitializeData()
        {
            ApplyParameters(Model);
            return Promise.Resolved();
        }

        public override void ApplyParameters(LabelParameters parameters)
        {
            // UpperCase is set first because SetText and SetTextRaw read it while writing the
            // text.
            UpperCase   = parameters.TextStyle.UpperCase;
            // A localization key wins over Text when both are set.
            var locText = (parameters.LocId != null ? parameters.LocId.Key : parameters.Text);
            var text    = parameters.LocalizedText;
            // A non-empty LocalizedText is shown raw without lookup, so later language changes
            // leave it alone.
            if (string.IsNullOrEmpty(text))
            {
                SetText(locText);
            }
            else
            {
                SetTextRaw(text);
            }
            
            // Reads RichText from the passed parameters.
            SetRichText(parameters.RichText);
            // SetTextStyle sets UpperCase again from this same style, after the text has already
            // been written.
            SetTextStyle(parameters.TextStyle);
            SetRaycastTarget(parameters.IsRaycastTarget);
        }

        public override void Dispose()
        {
            if (Model != null)
            {
                // Clearing Model.Text leaves the model without a stale key.
                Model.Text = string.Empty;
            }

            CleanTextComp();
            base.Dispose();
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            EventsManager.AddListener<LanguageChangedEvent>(OnLanguageChanged);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            EventsManager.RemoveListener<LanguageChangedEvent>(OnLanguageChanged);
        }

        protected override IPromise OnDataChanged()
        {
            // Base handling runs first, then the whole model is applied again through
            // InitializeData.
            return base.OnDataChanged().Then(this.InitializeData);
        }

        private void OnLanguageChanged(LanguageChangedEvent eventData)
        {
            // Model.Text holds the last key passed to SetText. After SetTextRaw it holds display
            // text, which is left as it is.
            if (isRawText)
            {
                return;
            }
            SetText(Model.Text);
        }

        protected virtual void CleanTextComp()
        {
            StyledTextComp.Text = string.Empty;
            StyledTextComp.SupportRichText = false;
        }

        public virtual void SetTextStyle(TextStyleConfig textStyle)
        {
            UpperCase       = textStyle.UpperCase;
            Model.TextStyle = textStyle;
            StyledTextComp.SetTextStyle(textStyle);
        }

        /// <summary>
        /// Model.Text keeps the untranslated key so OnLanguageChanged can translate it again.
        /// </summary>
        public virtual void SetText(string text)
        {
            isRawText = false;
            Model.Text = text;

            var localizationSystem = Systems.Get<LocalizationSystem>();

            var localized = localizationSystem.Text(text);

            StyledTextComp.Text = UpperCase ? localized.ToUpper() : localized;
        }

        /// <summary>
        /// The args are used for this lookup but not stored, so a language change re-translates
        /// Model.Text through the one-string overload without them.
        /// </summary>
        public virtual void SetText(string text, params object[] args)
        {
            isRawText = false;
            Model.Text = text;

            var localizationSystem = Systems.Get<LocalizationSystem>();

            var localized = localizationSystem.Text(text, args);

            StyledTextComp.Text = UpperCase ? localized.ToUpper() : localized;
        }

        /// <summary>
        /// Also stores locId. args is null only when null is passed explicitly; an omitted params
        /// list arrives as an empty array and still takes the argument overload.
        /// </summary>
        public virtual void SetText(LocalizationKey locId, params object[] args)
        {
            isRawText   = false;
            Model.LocId = locId;
            Model.Text  = locId.Key;

            var localized = args != null ? Systems.Get<LocalizationSystem>().Text(locId, args) : Systems.Get<LocalizationSystem>().Text(locId);

            StyledTextComp.Text = UpperCase ? localized.ToUpper() : localized;
        }

        /// <summary>
        /// Model.Text now holds display text, so isRawText is set to stop OnLanguageChanged from
        /// treating it as a key.
        /// </summary>
        public virtual void SetTextRaw(string text)
        {
            isRawText = true;
            Model.Text = text;
            StyledTextComp.Text = UpperCase ? text.ToUpper() : text;
        }

        public virtual void SetRichText(bool enable)
        {
            // One chained assignment writes the same flag to both the component and the model.
            Model.RichText = StyledTextComp.SupportRichText = enable;
        }

        /// <summary>
        /// The color is not kept in the model, so ApplyParameters does not restore it.
        /// </summary>
        public virtual void SetColor(Color color)
        {
            StyledTextComp.Color = color;
        }

        public virtual UnityEngine.UI.Graphic GetTextComponent()
        {
            return StyledTextComp.GetGraphics();
        }

        public virtual void SetRaycastTarget(bool isRaycastTarget)
        {
            StyledTextComp.IsRaycastTarget = isRaycastTarget;
        }
    }
}
