/*
 * Renders a mail's subject area: up to three header lines, an optional icon, a date label and a
 * save toggle, all driven by a MailDataParameters model. InitializeData and ApplyParameters both
 * rebuild the headers through UpdateAndSpawnContent. That method disposes any existing header
 * slots, then spawns only the lines that have text and are allowed by the model's
 * SubjectContentFormat. For an extended battle report, the third header line then becomes a
 * clickable text link to the battle position. The save button sends a request with the toggled
 * state, and the save icon's color follows the mail's IsSaved flag.
 */
namespace ElroRia.Millenium.Mail.Widgets
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Config;
    using Events;
    using Parameters;
    using Moonshots.Shared;
    using PELSALIA.Millennium.TextLink;

    public class MailSubjectWidget : Widget<MailDataParameters>
    {
        [SlotConstrain(typeof(LabelWidget))]
        [SerializeField] protected LabelSlotContent HeaderLine0;
        [SlotConstrain(typeof(LabelWidget))]
        [SerializeField] protected LabelSlotContent HeaderLine1;
        [SlotConstrain(typeof(LabelWidget))]
        [SerializeField] protected LabelSlotContent HeaderLine2;
        [SlotConstrain(typeof(ImageWidget))]
        [SerializeField] protected ImageSlotContent HeaderLine2Icon;
        [SlotConstrain(typeof(LabelWidget))]
        [SerializeField] protected LabelSlotContent Date;
        [SlotConstrain(typeof(ExpandingButton))]
        [SerializeField] protected ExpandingButtonSlotContent Save;
        /// <summary>
        /// Localization key handed to the text link system together with the battle position.
        /// </summary>
        [SerializeField] private LocalizationKey _coordinatesLocaKey;
        [SerializeField] private ColorReference _isSavedColor;
        [SerializeField] private ColorReference _notSaveColor;

        protected override IPromise InitializeData()
        {
            // The date text is set before the label spawns, so it appears with its first layout.
            Date.Parameters.Text = MailData.GetDate(Model.MailData.Timestamp, Model.IsSubjectExtended);

            Save.Parameters.Action = OnSaveStateChange;

            return Promise.All(UpdateAndSpawnContent(),
                SpawnContentInLayout(Date, Date.Parameters),
                SpawnContentInLayout(Save, Save.Parameters));
        }

        private void OnSaveStateChange()
        {
            // The request carries the opposite of the current IsSaved, so each press toggles; the
            // icon color changes only when OnMailSaveUpdateEvent runs.
            EventsManager.SendEvent(new SaveMailRequestEvent().Set(new List<MailData> {Model.MailData}, !Model.MailData.IsSaved));
        }

        private bool HasContent(MailContentType contentType, string text)
        {
            // An empty SubjectContentFormat allows every content type, while a non-empty one acts
            // as a whitelist; null or empty text hides the line either way. Example: with format
            // {HeaderLine0} and all three texts set, only HeaderLine0 passes.
            return (Model.SubjectContentFormat.Count == 0 || Model.SubjectContentFormat.Contains(contentType)) && !string.IsNullOrEmpty(text);
        }

        public override void ApplyParameters(MailDataParameters parameters)
        {
            Model = parameters;
            // The returned promise is not awaited here, so the header rebuild may still be running
            // when the date and save icon are refreshed below.
            UpdateAndSpawnContent();

            Date.Parameters.Text = MailData.GetDate(Model.MailData.Timestamp, Model.IsSubjectExtended);
            Date.As<LabelWidget>().ApplyParameters(Date.Parameters);

            // The handler ignores its argument, so null is passed just to reuse it for recoloring
            // the save icon.
            OnMailSaveUpdateEvent(null);
        }

        private IPromise UpdateAndSpawnContent()
        {
            // Existing header widgets are disposed first so a repeated call from ApplyParameters
            // does not stack duplicates in the layout.
            if (HeaderLine0.As<Widget>() != null)
                HeaderLine0.Dispose();
            if (HeaderLine1.As<Widget>() != null)
                HeaderLine1.Dispose();
            if (HeaderLine2.As<Widget>() != null)
                HeaderLine2.Dispose();
            if (HeaderLine2Icon.As<Widget>() != null)
                HeaderLine2Icon.Dispose();

            var spawnHeaders = new List<Func<IPromise>>();

            if (HasContent(MailContentType.HeaderLine0, Model.MailData.HeaderLine0Text))
            {
                HeaderLine0.Parameters.Text = Model.MailData.HeaderLine0Text;
                spawnHeaders.Add(() => SpawnContentInLayout(HeaderLine0, HeaderLine0.Parameters));
            }
            
            if (HasContent(MailContentType.HeaderLine1, Model.MailData.HeaderLine1Text))
            {
                HeaderLine1.Parameters.Text = Model.MailData.HeaderLine1Text;
                spawnHeaders.Add(() => SpawnContentInLayout(HeaderLine1, HeaderLine1.Parameters));
            }
            
            if (HasContent(MailContentType.HeaderLine2, Model.MailData.HeaderLine2Text))
            {
                if (Model.IsSubjectExtended && Model.MailData is MailBattleReportData)
                {
                    // The icon is spawned only for extended battle reports, and it comes before
                    // HeaderLine2 in the sequence.
                    spawnHeaders.Add(() => SpawnContentInLayout(HeaderLine2Icon, HeaderLine2Icon.Parameters));
                }
                
                HeaderLine2.Parameters.LocId = null;
                HeaderLine2.Parameters.Text = Model.MailData.HeaderLine2Text;
                spawnHeaders.Add(() => SpawnContentInLayout(HeaderLine2, HeaderLine2.Parameters));
                // Queued after HeaderLine2's spawn because it writes into the spawned LabelWidget.
                spawnHeaders.Add(() => UpdateBattleCoordinates());
            }

            // With no lines to show, a resolved promise lets Promise.All in InitializeData still
            // complete.
            return spawnHeaders.Count > 0 ? Promise.Sequence(spawnHeaders, null) : Promise.Resolved();
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            UpdateBattleCoordinates();

            Save.As<ExpandingButton>().SetIconColor(Model.MailData.IsSaved ? _isSavedColor : _notSaveColor);
        }

        private IPromise UpdateBattleCoordinates()
        {
            // These are the same conditions under which HeaderLine2 and its icon were spawned, so
            // the link is only written into a label that exists.
            if (HasContent(MailContentType.HeaderLine2, Model.MailData.HeaderLine2Text) && Model.IsSubjectExtended &&
                Model.MailData is MailBattleReportData battleReportData)
            {
                // Rich text and raycast target are switched on so the link markup renders and the
                // label can receive clicks.
                HeaderLine2.As<LabelWidget>().SetRichText(true);
                HeaderLine2.As<LabelWidget>().SetRaycastTarget(true);
                HeaderLine2.As<LabelWidget>().SetText(Systems.Get<TextLinkSystem>()
                    .CreateTextLink(battleReportData.ShortData.Position, _coordinatesLocaKey));
            }

            return Promise.Resolved();
        }

        public void UpdateDateTextColors(ColorReference textColorToSet)
        {
            Date.As<LabelWidget>().SetColor(textColorToSet.Value);
        }
        public void UpdateHeaderLine0Colors(ColorReference textColorToSet)
        {
            HeaderLine0.As<LabelWidget>().SetColor(textColorToSet.Value);
        }

        
        #region EventHandling & Cleanup

        protected override void AddListeners()
        {
            base.AddListeners();

            this
                .Listeners()
                .Add<MailsUpdatedEvent>(OnMailsUpdatedEvent)
                .Add<MailSaveUpdateEvent>(OnMailSaveUpdateEvent);
        }

        private void OnMailSaveUpdateEvent(MailSaveUpdateEvent mailSaveUpdateEvent)
        {
            Save.As<ExpandingButton>().SetIconColor(Model.MailData.IsSaved ? _isSavedColor : _notSaveColor);
        }

        private void OnMailsUpdatedEvent(MailsUpdatedEvent eventData)
        {
            // Only labels that already exist get new text; a line hidden at spawn stays hidden
            // even if its text arrives later.
            if (eventData.Mails.Contains(Model.MailData))
            {
                if (HeaderLine0.As<LabelWidget>() != null)
                    HeaderLine0.As<LabelWidget>().SetText(Model.MailData.HeaderLine0Text);
                if (HeaderLine1.As<LabelWidget>() != null)
                    HeaderLine1.As<LabelWidget>().SetText(Model.MailData.HeaderLine1Text);
                if (HeaderLine2.As<LabelWidget>() != null)
                    HeaderLine2.As<LabelWidget>().SetText(Model.MailData.HeaderLine2Text);
            }
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            this.Listeners().RemoveAll();
        }

        #endregion
    }
}
