/*
 * Renders one message of a mail thread, either as a list entry or as dialog content: sender icon
 * and name, date, text, attachments, and More, Translate and Copy buttons. InitializeData fills
 * each slot's parameters and spawns the slots. ApplyParameters runs when the entry is reused for
 * another message, and it updates the spawned widgets in place only when the message differs from
 * the last one shown. The displayed text comes from GetMessageText, which depends on the
 * translation toggle and on bad-word filtering, and Copy places that same text in the buffer.
 */
using ElroRia.Millenium.Mail.Parameters;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using Com.Elroria.Millennium.Protobuf.Mail;

namespace ElroRia.Millenium.Mail.Widgets
{
    public sealed class MailMessageEntry : ListEntry<MailMessageEntryParameters>, IDynamicListEntry
    {
        [SerializeField, SlotConstrain(typeof(ImageWidget))] private ImageSlotContent Icon;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent Name;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent Date;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent MessageText;
        [SerializeField, SlotConstrain(typeof(EntryList))] private EntryListSlotContent Attachments;

        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))] private DefaultButtonSlotContent More;
        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))] private DefaultButtonSlotContent Translate;
        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))] private DefaultButtonSlotContent Copy;

        [SerializeField] private AssetReference _moreDialogReference;

        [SerializeField] LocalizationKey _translateLocKey;
        [SerializeField] LocalizationKey _showOriginalLocKey;

        private MailSystem _mailsSystem;
        private bool _isTranslated;
        private MailMessage _previousMessage;
        private RectTransform _rect;

        /// <summary>
        /// Looks up the entry's RectTransform on first access and caches it for later calls.
        /// </summary>
        public RectTransform Rect
        {
            get
            {
                if (_rect == null)
                {
                    _rect = GetComponent<RectTransform>();
                }
                return _rect;
            }
        }

        protected override IPromise InitializeData()
        {
            // When a translation exists, the entry starts out showing the translated text.
            _isTranslated = !string.IsNullOrEmpty(Model.Message.TranslatedText);
            // Remembered so that ApplyParameters can tell whether the entry now shows a different
            // message.
            _previousMessage = Model.Message;
            _mailsSystem = Systems.Get<MailSystem>();
            Icon.Parameters.SpriteId = Systems.Get<PlayerProfileSystem>().GetSpriteIdByIconId(Model.Message.VisualWodId);
			Name.Parameters.Text = _mailsSystem.GetAllianceNameAndTag(Model.Message.AllianceTag, Model.Message.SenderName);
            MessageText.Parameters.Text = GetMessageText();

            More.Parameters.Action = OnMoreClicked;

            RefreshAttachmentsParams();

            Date.Parameters.Text = Model.Mail.GetMessageData(Model.Message);

            // The Translate button is only visible when there is translated text to switch to.
            Translate.Parameters.Visible = !string.IsNullOrEmpty(Model.Message.TranslatedText);
            // While translated, the button offers to show the original; otherwise it offers to
            // translate.
            Translate.Parameters.LocId = _isTranslated ? _showOriginalLocKey : _translateLocKey;
            Translate.Parameters.Action = OnTranslateMessage;

            Copy.Parameters.Action = OnCopyToBuffer;

            // More is only spawned in short format, where attachments are cut to two and the full
            // message is reached through the dialog it opens.
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(Icon, Icon.Parameters),
                SpawnContentInLayout(Name, Name.Parameters),
                SpawnContentInLayout(MessageText, MessageText.Parameters),
                SpawnContentInLayout(Attachments, Attachments.Parameters),
                SpawnContentInLayout(Date, Date.Parameters),
                Model.IsShortFormat ? SpawnContentInLayout(More, More.Parameters) : Promise.Resolved(),
                SpawnContentInLayout(Translate, Translate.Parameters),
                SpawnContentInLayout(Copy, Copy.Parameters)
                );
        }

        private void OnCopyToBuffer()
        {
            // Copies the text as currently displayed, so the chosen language and any bad-word
            // filtering both apply.
            Systems.Get<MailSystem>().CopyToBuffer(GetMessageText());
        }

        private void OnTranslateMessage()
		{
            // Switches between original and translated text, then updates the button label and the
            // message label in place without respawning them.
            _isTranslated = !_isTranslated;
            
            Translate.Parameters.LocId = _isTranslated ? _showOriginalLocKey : _translateLocKey;
            Translate.As<DefaultButtonWidget>().UpdateData(Translate.Parameters);

			MessageText.Parameters.Text = GetMessageText();
            MessageText.As<LabelWidget>().SetText(MessageText.Parameters.Text);
        }

        private string GetMessageText()
        {
            var messageText = _isTranslated ? Model.Message.TranslatedText : Model.Message.OriginalText;
            // The bad-word list comes from the same variant as the text, so filtering runs against
            // the text that is actually shown.
            var badWords = _isTranslated ? Model.Message.BadwordsInTranslatedText : Model.Message.BadwordsInOriginalText;
            return _mailsSystem.IsBadWordsEnabled ? MailPlayerData.GetDataWithoutBadWords(messageText, badWords) : messageText;
        }

        private void OnMoreClicked()
        {
            // The dialog receives the same message and mail and shows them with short format off.
            EventsManager.SendEvent(new OpenDialog().Set(_moreDialogReference.AssetName, new MailMessageDetailsDialogParameters { Message = Model.Message, Mail = Model.Mail }, false));
        }

		private void RefreshAttachmentsParams()
        {
            var eventEntriesParameters = Attachments.Parameters.EntriesParameters;
            // The existing entry list is cleared and refilled in place rather than replaced.
            eventEntriesParameters.Clear();
            // Coordinates come first and bookmarks fill the remaining slots. Example: short format
            // with 1 coordinate and 3 bookmarks gives attachmentCount 4 and iterCount min(2, 4) =
            // 2, so the coordinate and bookmark 0 are added. Full format gives iterCount 4, so the
            // coordinate and bookmarks 0 to 2 are added.
            int attachmentCount = Model.Message.Coordinates.Count + Model.Message.WorldMapBookmarks.Count;
            int iterCount = Model.IsShortFormat ? 2 : attachmentCount;
            iterCount = Mathf.Min(iterCount, attachmentCount);
            for (int i = 0; i < Mathf.Min(Model.Message.Coordinates.Count, iterCount); i++)
            {
                eventEntriesParameters.Add(new MailAttachmentEntryParameters().Set(Model.Message.Coordinates[i], false).SetActions(null, OnGoToCoordinates));
            }
            if(eventEntriesParameters.Count < iterCount)
            {
                int diff = iterCount - eventEntriesParameters.Count;
                for (int i = 0; i < diff; i++)
                {
                    eventEntriesParameters.Add(new MailAttachmentEntryParameters().Set(Model.Message.WorldMapBookmarks[i], false).SetActions(null, OnGoToCoordinates));
                }
            }
        }

        private void OnGoToCoordinates(WorldMapPosition worldMapCoordinates)
        {
            // Converts the attachment position to a world map tile index and requests navigation
            // to that tile.
            EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToWorldMapPosition, Systems.Get<WorldMapSystem>().GetTileIndex((WorldMapCoordinates)worldMapCoordinates)));
        }

        public override void ApplyParameters(MailMessageEntryParameters parameters)
        {
            base.ApplyParameters(parameters);
            Model = parameters;
            // Only a different message triggers a refresh; reapplying the same message keeps the
            // current translation toggle.
            if (Model.Message != _previousMessage)
            {
                _previousMessage = Model.Message;
                // A new message resets the toggle to its default, which shows the translation when
                // one exists.
                _isTranslated = !string.IsNullOrEmpty(Model.Message.TranslatedText);
                RefreshAttachmentsParams();
                // Attachments are rebuilt and pushed to the list already spawned, rather than
                // spawned again.
                Attachments.As<EntryList>().UpdateData(Attachments.Parameters);

                Icon.Parameters.SpriteId = Systems.Get<PlayerProfileSystem>().GetSpriteIdByIconId(Model.Message.VisualWodId);
                Icon.As<ImageWidget>().SetSprite(Icon.Parameters.SpriteId);

                Name.Parameters.Text = Systems.Get<MailSystem>().GetAllianceNameAndTag(Model.Message.AllianceTag, Model.Message.SenderName);
                Name.As<LabelWidget>().SetText(Name.Parameters.Text);

                MessageText.Parameters.Text = GetMessageText();
                MessageText.As<LabelWidget>().SetText(MessageText.Parameters.Text);

                Date.Parameters.Text = Model.Mail.GetMessageData(Model.Message);
                Date.As<LabelWidget>().SetText(Date.Parameters.Text);

                Translate.Parameters.Visible = !string.IsNullOrEmpty(Model.Message.TranslatedText);
                Translate.Parameters.LocId = _isTranslated ? _showOriginalLocKey : _translateLocKey;
                Translate.As<DefaultButtonWidget>().UpdateData(Translate.Parameters);
            }
        }
    }
}
