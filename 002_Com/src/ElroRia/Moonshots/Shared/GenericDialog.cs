/*
 * Dialog whose title, message and button labels come from plain strings or localization keys in
 * its model, with preset OK and Cancel labels taken from serialized keys. InitializeData copies
 * these values into the title-bar, label and action-bar slot parameters, then spawns the base bars
 * followed by the label. Once spawning is done, OnInitialized reapplies the title and message with
 * format arguments if any were given. Show turns on the canvas sorting override.
 */
namespace ElroRia.Moonshots.Shared
{
    using UnityEngine;

    public class GenericDialog : DialogWidget<GenericDialogParameters>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Content;

        [SerializeField]
        private LocalizationKey _okKey;

        [SerializeField]
        private LocalizationKey _cancelKey;

        /// <summary>
        /// Initializes the data.
        /// </summary>
        protected override IPromise InitializeData()
        {
            TitleBar.Parameters.LocId = Model.TitleKey;
            TitleBar.Parameters.TitleFormat = Model.Title;

            Content.Parameters.LocId = Model.MessageKey;
            Content.Parameters.Text = Model.Message;

            ActionBar.Parameters.Affirmative.LocalizedText = Model.AffirmativeText;
            ActionBar.Parameters.Negative.LocalizedText = Model.NegativeText;
            ActionBar.Parameters.Secondary.LocalizedText = Model.SecondaryText;

            ActionBar.Parameters.Affirmative.LocId = Model.AffirmativeTextKey;
            ActionBar.Parameters.Negative.LocId = Model.NegativeTextKey;
            ActionBar.Parameters.Secondary.LocId = Model.SecondaryTextKey;

            // A preset config overwrites the keys set just above: Ok replaces the affirmative key,
            // and OkCancel also replaces the negative one; any other value keeps the model's keys.
            switch (Model.ButtonConfig)
            {
                case GenericDialogButtonConfig.Ok:
                    ActionBar.Parameters.Affirmative.LocId = _okKey;
                    break;
                case GenericDialogButtonConfig.OkCancel:
                    ActionBar.Parameters.Affirmative.LocId = _okKey;
                    ActionBar.Parameters.Negative.LocId = _cancelKey;
                    break;
            }

            ActionBar.Parameters.Affirmative.Action = Model.Affirmative;
            ActionBar.Parameters.Negative.Action = Model.Negative;
            ActionBar.Parameters.Secondary.Action = Model.Secondary;

            return Promise.Sequence(
                () => base.InitializeData(),
                () => SpawnContentInLayout(Content, Content.Parameters)
            );
        }

        /// <summary>
        /// Format args are applied after spawning, because the label widgets exist only then. A key
        /// takes priority over the plain string; the label localizes it before formatting.
        /// </summary>
        public override void OnInitialized()
        {
            base.OnInitialized();

            // The default empty argument arrays skip this step, leaving the text as it was set
            // during InitializeData.
            if (Model.TitleArgs.Length > 0)
            {
                var title = TitleBar.As<DialogTitleBar>();
                string titleText = Model.TitleKey != null ? Model.TitleKey.Key : Model.Title;
                title.SetTitle(titleText, Model.TitleArgs);
            }

            if (Model.MessageArgs.Length > 0)
            {
                var message = Content.As<LabelWidget>();
                string messageText = Model.MessageKey != null ? Model.MessageKey.Key : Model.Message;
                message.SetText(messageText, Model.MessageArgs);
            }
        }

        public override void Show()
        {
            base.Show();

            // Expects a Canvas on the same GameObject; overriding sorting lets that canvas use its
            // own sort order.
            GetComponent<Canvas>().overrideSorting = true;
        }
    }
}
