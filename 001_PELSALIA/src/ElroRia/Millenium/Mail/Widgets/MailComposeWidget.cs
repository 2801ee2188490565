/*
 * A mail compose form that starts empty for a new mail or pre-filled from Model.Mail for a reply,
 * and turns what the player enters into a SendMailRequestEvent. InitializeData looks up the
 * alliance and mail systems, builds the validation dialogs, fills the recipient and subject
 * fields, wires the buttons and spawns every slot, so it must run before any handler fires.
 * Attachments from the coordinates dialog and the bookmarks screen come back through callbacks
 * into _attachments, which is copied into the entry list's parameters after each change. SendMail
 * validates the fields in a fixed order, resolves the receiver, splits attachments by kind and
 * raises the send event.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Mail.Events;
using ElroRia.Millenium.Mail.Parameters;
using ElroRia.Millenium.UI.Widgets.Dialogs;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;

namespace ElroRia.Millenium.Mail.Widgets
{
    public sealed class MailComposeWidget : Widget<MailComposeWidgetParameters>
    {
        //
        //  SERIALIZED FIELDS
        //

        #region SERIALIZED FIELDS
        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(InputFieldWidget))]
        private InputFieldSlotContent Recipients;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(InputFieldWidget))]
        private InputFieldSlotContent SubjectInput;
        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent SubjectInputLength;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(InputFieldWidget))]
        private InputFieldSlotContent BodyText;
        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent BodyInputLength;
        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        private DefaultButtonSlotContent AddSender;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        private DefaultButtonSlotContent AddCoordinates;
        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        private DefaultButtonSlotContent AddBookmark;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        private DefaultButtonSlotContent Copy;
        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        private DefaultButtonSlotContent Paste;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(EntryList))]
        private EntryListSlotContent Attachments;

        [UnityEngine.SerializeField]
        private AssetReference _allianceMembersScreen;

        [UnityEngine.SerializeField]
        private AssetReference _inputCoordinatesDialog;

        [UnityEngine.SerializeField]
        private AssetReference _bookmarksScreen;

        /// <summary>
        /// Built once in InitializeData and sent again on each button press; the callbacks inside
        /// their parameters route picked coordinates, bookmarks or members back into this widget.
        /// </summary>
        private OpenDialog _openCoordinatesDialog;
        private OpenScreen _openBookmarksScreen;
        private OpenScreen _openAllianceMembersScreen;

        [UnityEngine.SerializeField]
        private AssetReference _cantSendToWholeAllianceDialogReference;
        [UnityEngine.SerializeField]
        private AssetReference _confirmationDialogReference;

        [UnityEngine.SerializeField]
        private LocalizationKey _inputCoordinatesDialogTitleLocKey;
        [UnityEngine.SerializeField]
        private LocalizationKey _replyToMailSubjectLocFormat;

        [UnityEngine.SerializeField]
        private LocalizationKey _uidialogCantSendMailToAllianceTitleLocKey;
        [UnityEngine.SerializeField]
        private LocalizationKey _uidialogCantSendMailToAllianceDescocKey;

        [UnityEngine.SerializeField]
        private LocalizationKey _inputLengthFormatLocKey;
        [UnityEngine.SerializeField]
        private LocalizationKey _pasteFormatLocKey;
        /// <summary>
        /// Fills the character counters with length then limit, e.g. 12 characters against a limit
        /// of 100 gives "12/100".
        /// </summary>
        private string _inputLengthFormat = "{0}/{1}";
        /// <summary>
        /// Joins the current body and the pasted buffer with a line break, e.g. "Hi" and "Bye" give
        /// "Hi\nBye".
        /// </summary>
        private string _pasteFormat = "{0}\n{1}";


        [UnityEngine.SerializeField]
        private LocalizationKey _uidialogCantSendEmptyMailTitleLocKey;
        [UnityEngine.SerializeField]
        private LocalizationKey _uidialogCantSendEmptyMailDescLocKey;

        [UnityEngine.SerializeField]
        private LocalizationKey _uidialogEmptyReceiversTitleLocKey;
        [UnityEngine.SerializeField]
        private LocalizationKey _uidialogEmptyReceiversDescLocKey;

        [UnityEngine.SerializeField]
        private LocalizationKey _uidialogEmptySubjectTitleLocKey;
        [UnityEngine.SerializeField]
        private LocalizationKey _uidialogEmptySubjectsDescLocKey;

        #endregion

        /// <summary>
        /// Built in InitializeData from the serialized keys. Only the empty-subject parameters
        /// carry confirm and cancel callbacks; the others just inform and close.
        /// </summary>
        DialogParameters _notEnoughRankDialogParameters;
        DialogParameters _cantSendEmptyMailDialogParameters;
        DialogParameters _noReceiverMailDialogParameters;
        DialogParameters _emptySubjectMailDialogParameters;

        //
        // PRIVATE
        //
        #region
        List<MailAttachmentEntryParameters> _attachments;
        /// <summary>
        /// Both systems are resolved in InitializeData, so every handler below depends on it having
        /// run first.
        /// </summary>
        AllianceSystem _allianceSystem;
        MailSystem _mailSystem;
        #endregion

        /// <summary>
        /// A reply formats its subject from the original mail's first header line through the reply
        /// format key; a new mail starts with an empty subject.
        /// </summary>
        string MailSubjectText
        {
            get
            {
                if(Model.Mail != null)
                {
                    return _replyToMailSubjectLocFormat.Text(Model.Mail.HeaderLine1Text);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// A reply always goes back to the original mail's creator. Otherwise a receiver preset in
        /// Model.Receiver is used, and an empty field is the fallback.
        /// </summary>
        string MailReceiversText
        {
            get
            {
                if(Model.Mail != null)
                {
                    return Model.Mail.MailCreator;
                }
                if (!string.IsNullOrEmpty(Model.Receiver))
                {
                    return Model.Receiver;
                }

                return string.Empty;
            }
        }

        #region Event Handling

        protected override IPromise InitializeData()
        {
            _notEnoughRankDialogParameters = new DialogParameters(_uidialogCantSendMailToAllianceTitleLocKey.Key, _uidialogCantSendMailToAllianceDescocKey.Key, null, null, null);
            _cantSendEmptyMailDialogParameters = new DialogParameters(_uidialogCantSendEmptyMailTitleLocKey.Key, _uidialogCantSendEmptyMailDescLocKey.Key, null, null, null);
            _noReceiverMailDialogParameters = new DialogParameters(_uidialogEmptyReceiversTitleLocKey.Key, _uidialogEmptyReceiversDescLocKey.Key, null, null, null);
            _emptySubjectMailDialogParameters = new DialogParameters(_uidialogEmptySubjectTitleLocKey.Key, _uidialogEmptySubjectsDescLocKey.Key, OnSendWithoutSubject, OnCancelEmptySubject, null);
            _allianceSystem = Systems.Get<AllianceSystem>();
            _mailSystem = Systems.Get<MailSystem>();

            // An alliance id of -1 is treated the same as having no alliance, so member fetching
            // and the alliance picker button are skipped.
            bool isInAlliance = _allianceSystem.PlayerAlliance != null && (_allianceSystem.PlayerAlliance.AllianceId != -1);

            if (isInAlliance)
            {
                // Members are requested here, before OnPickMembers and SendMail look them up by id
                // or by name.
                _allianceSystem.AllianceMemberHandler.FetchAllianceMembers(_allianceSystem.PlayerAlliance.AllianceId);
            }

            // A reply shows a shorter attachment area (470) than a new mail (670).
            _layoutInstance.GetComponentInSlot<UnityEngine.UI.LayoutElement>(Attachments.SlotId).preferredHeight = Model.Mail != null ? 470 : 670;

            _attachments = new List<MailAttachmentEntryParameters>();

            // With _attachments still empty, this clears any entries left in the slot's
            // parameters.
            RefreshCoordinatesParams();

            SubjectInput.Parameters.OnValidateAction = OnChangingSubject;
            SubjectInput.Parameters.InputFieldText.Text = MailSubjectText;

            Recipients.Parameters.InputFieldText.Text = MailReceiversText;
            // Locked for replies, because SendMail ignores the typed receiver for a reply and only
            // marks it by the original mail's category.
            Recipients.Parameters.ReadOnly = Model.Mail != null;

            AddSender.Parameters.Visible = isInAlliance;
            AddSender.Parameters.Action = OnAddSenderFromAlliance;

            AddCoordinates.Parameters.Action = OnAddCoordinates;
            AddBookmark.Parameters.Action = OnAddBookmarks;

            BodyText.Parameters.OnValidateAction = OnChangingBody;

            // Paste starts enabled only if the mail system already holds buffered text. Copy
            // starts hidden and disabled; OnChangingBody later toggles its interactable state as
            // the body gains or loses text.
            Paste.Parameters.Enabled = !string.IsNullOrEmpty(_mailSystem.MessageBuffer);
            Copy.Parameters.Visible = false;
            Copy.Parameters.Enabled = false;
            Paste.Parameters.Action = OnPaste;
            Copy.Parameters.Action = OnCopy;

            _openCoordinatesDialog = new OpenDialog().Set(_inputCoordinatesDialog.AssetName, new DialogWithRegionCoordinatesParameters().Set(OnAddPosition, _inputCoordinatesDialogTitleLocKey));

            _openBookmarksScreen = new OpenScreen().Set(_bookmarksScreen.AssetName, new MailBookmarkScreenParameters().Set(OnAttachBookmarks));
            // The alliance id passed here is what OnPickMembers compares against to tell a
            // whole-alliance pick from a single member.
            _openAllianceMembersScreen = new OpenScreen().Set(_allianceMembersScreen.AssetName, new MailAllianceMembersScreenParameters().Set(Systems.Get<AllianceSystem>().AllianceId, OnPickMembers));

            // The counters start from any pre-filled text, e.g. a 14-character reply subject with
            // a limit of 60 shows "14/60".
            SubjectInputLength.Parameters.Text = string.Format(_inputLengthFormat, SubjectInput.Parameters.InputFieldText.Text.Length, SubjectInput.Parameters.CharacterLimit);
            BodyInputLength.Parameters.Text = string.Format(_inputLengthFormat, BodyText.Parameters.InputFieldText.Text.Length, BodyText.Parameters.CharacterLimit);


            // The returned promise settles only when every slot has been spawned.
            return Promise.All
                (
                    SpawnContentInLayout(Recipients, Recipients.Parameters),
                    SpawnContentInLayout(SubjectInput, SubjectInput.Parameters),
                    SpawnContentInLayout(BodyText, BodyText.Parameters),
                    SpawnContentInLayout(AddSender, AddSender.Parameters),
                    SpawnContentInLayout(AddCoordinates, AddCoordinates.Parameters),
                    SpawnContentInLayout(AddBookmark, AddBookmark.Parameters),
                    SpawnContentInLayout(Copy, Copy.Parameters),
                    SpawnContentInLayout(Paste, Paste.Parameters),
                    SpawnContentInLayout(Attachments, Attachments.Parameters),
                    SpawnContentInLayout(SubjectInputLength, SubjectInputLength.Parameters),
                    SpawnContentInLayout(BodyInputLength, BodyInputLength.Parameters)
                );
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            // Keeps Paste in step with the buffer when it changes after the form is built, for
            // example after OnCopy.
            this.Listeners().Add<MailMessageBufferUpdatedEvent>(OnMailMessageBufferUpdatedEvent);
        }

        private void OnMailMessageBufferUpdatedEvent(MailMessageBufferUpdatedEvent mailMessageBufferUpdatedEvent)
        {
            // The widget already exists at this point, so the spawned button is changed directly
            // instead of its parameters.
            Paste.As<DefaultButtonWidget>().Interactable = !string.IsNullOrEmpty(_mailSystem.MessageBuffer);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // Clears every listener registered through this.Listeners(), not only the buffer
            // listener added above.
            this.Listeners().RemoveAll();
        }

        private void OnCopy()
        {
            _mailSystem.CopyToBuffer(BodyText.As<InputFieldWidget>().InputText);
        }

        /// <summary>
        /// An empty body is replaced by the buffer. Otherwise the buffer is appended after the
        /// current text on a new line through _pasteFormat.
        /// </summary>
        private void OnPaste()
        {
            string currentMessage = BodyText.As<InputFieldWidget>().InputText;
            string result = _mailSystem.MessageBuffer;

            if (!string.IsNullOrEmpty(currentMessage))
            {
                result = string.Format(_pasteFormat, currentMessage, result);
            }

            BodyText.As<InputFieldWidget>().InputText = result;
        }

        /// <summary>
        /// Called on each body validation. It refreshes the counter and enables Copy only while the
        /// body has text.
        /// </summary>
        void OnChangingBody(string newData)
        {
            BodyInputLength.As<LabelWidget>().SetText(string.Format(_inputLengthFormat, newData.Length, BodyText.Parameters.CharacterLimit));
            Copy.As<DefaultButtonWidget>().Interactable = !string.IsNullOrEmpty(newData);
        }

        private void OnChangingSubject(string newData)
        {
            SubjectInputLength.As<LabelWidget>().SetText(string.Format(_inputLengthFormat, newData.Length, SubjectInput.Parameters.CharacterLimit));
        }

        /// <summary>
        /// The picker returns either the alliance id, meaning the whole alliance, or a member id.
        /// The alliance name or the member's player name is written both to the parameters and to
        /// the live field, because SendMail reads the live field.
        /// </summary>
        private void OnPickMembers(long memberId)
        {
            if (memberId == _allianceSystem.AllianceId)
            {
                Recipients.Parameters.InputFieldText.Text = _allianceSystem.PlayerAlliance.AllianceName;
            }
            else
            {
                Recipients.Parameters.InputFieldText.Text = _allianceSystem.AllianceMemberHandler.GetAllianceMemeberById(memberId).Player.Name;

            }

            Recipients.As<InputFieldWidget>().InputText = Recipients.Parameters.InputFieldText.Text;
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            // Spacing is set here because the entry list widget exists only once initialization
            // has finished.
            Attachments.As<EntryList>().SetSpacing(10);
        }

        #endregion

        /// <summary>
        /// Each picked bookmark becomes its own removable entry whose delete action points at
        /// OnDelete; the slot parameters and the visible list are then refreshed.
        /// </summary>
        private void OnAttachBookmarks(List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark> worldMapBookmarks)
        {
            for (int i = 0; i < worldMapBookmarks.Count; i++)
            {
                _attachments.Add(new MailAttachmentEntryParameters().Set(worldMapBookmarks[i], true).SetActions(OnDelete, null));
            }

            RefreshCoordinatesParams();
            Attachments.As<EntryList>().UpdateData(Attachments.Parameters);
        }

        private void OnAddBookmarks()
        {
            EventsManager.SendEvent(_openBookmarksScreen);
        }

        /// <summary>
        /// Called by the coordinates dialog with the entered position, which is added as one
        /// removable attachment.
        /// </summary>
        private void OnAddPosition(WorldMapCoordinates coordinates)
        {
            _attachments.Add(new MailAttachmentEntryParameters().Set(coordinates, true).SetActions(OnDelete, null));

            RefreshCoordinatesParams();
            Attachments.As<EntryList>().UpdateData(Attachments.Parameters);
        }

        private void OnDelete(MailAttachmentEntryParameters entryParameters)
        {
            // Removes the first entry equal to the one whose delete action fired; the entries and
            // the visible list are then rebuilt.
            _attachments.Remove(entryParameters);

            RefreshCoordinatesParams();
            Attachments.As<EntryList>().UpdateData(Attachments.Parameters);
        }

        /// <summary>
        /// _attachments is the source of truth. The slot's entry parameters are cleared and
        /// refilled from it in order, so callers must follow this with UpdateData for the list to
        /// show the change.
        /// </summary>
        private void RefreshCoordinatesParams()
        {
            Attachments.Parameters.EntriesParameters.Clear();

            for (int i = 0; i < _attachments.Count; i++)
            {
                Attachments.Parameters.EntriesParameters.Add(_attachments[i]);
            }
        }

        private void OnAddCoordinates()
        {
            EventsManager.SendEvent(_openCoordinatesDialog);
        }

        private void OnAddSenderFromAlliance()
        {
            EventsManager.SendEvent(_openAllianceMembersScreen);
        }

        /// <summary>
        /// Checks run in order: receiver, then subject unless allowEmptySubject is set, then body.
        /// The first failure opens its dialog and returns without sending. The missing-receiver and
        /// empty-body dialogs reuse the alliance warning dialog asset with different texts.
        /// </summary>
        public void SendMail(bool allowEmptySubject = false)
        {
            // The event is built first so the subject and body checks below read the values it
            // captured.
            SendMailRequestEvent sendMailRequestEvent = new SendMailRequestEvent()
                .Set(SubjectInput.As<InputFieldWidget>().InputText, BodyText.As<InputFieldWidget>().InputText, Model.Mail);

            string receiver = Recipients.As<InputFieldWidget>().InputText;

            if (string.IsNullOrEmpty(receiver))
            {
                EventsManager.SendEvent(new OpenDialog().Set(_cantSendToWholeAllianceDialogReference.AssetName, _noReceiverMailDialogParameters));
                return;
            }

            if (!allowEmptySubject && string.IsNullOrEmpty(sendMailRequestEvent.Subject))
            {
                EventsManager.SendEvent(new OpenDialog().Set(_confirmationDialogReference.AssetName, _emptySubjectMailDialogParameters));
                return;
            }

            if (string.IsNullOrEmpty(sendMailRequestEvent.Content))
            {
                EventsManager.SendEvent(new OpenDialog().Set(_cantSendToWholeAllianceDialogReference.AssetName, _cantSendEmptyMailDialogParameters));
                return;
            }

            // Only a new mail resolves its receiver. A reply keeps the original thread and is
            // flagged as alliance mail when the original had the Alliance category.
            if (Model.Mail == null)
            {
                // The name match ignores case, e.g. "Knights" typed for an alliance named
                // "KNIGHTS" counts as a whole-alliance receiver.
                bool isAllianceReceiver = _allianceSystem.PlayerAlliance != null && receiver.ToLower().Equals(_allianceSystem.PlayerAlliance.AllianceName.ToLower());

                if (isAllianceReceiver)
                {
                    if (_allianceSystem.AllianceRightsRankHandler.CanSendMailToWholeAlliance())
                    {
                        // -1 is passed here as the receiver when the mail goes to the whole
                        // alliance, which the player's rank must allow.
                        sendMailRequestEvent.SetAllianceReceiver(-1);
                    }
                    else
                    {
                        EventsManager.SendEvent(new OpenDialog().Set(_cantSendToWholeAllianceDialogReference.AssetName, _notEnoughRankDialogParameters));
                        return;
                    }
                }
                else
                {
                    // Without an alliance the member lookup is skipped and -1 is used. A found
                    // member id addresses that alliance member; otherwise the text is sent as a
                    // single player name.
                    long allianceMemberId = _allianceSystem.PlayerAlliance == null ? -1 : _allianceSystem.AllianceMemberHandler.FindAllianceMemberByName(receiver);

                    if (allianceMemberId != -1)
                    {
                        sendMailRequestEvent.SetAllianceReceiver(allianceMemberId);
                    }
                    else
                    {
                        sendMailRequestEvent.SetReceivers(new List<string>() { receiver });
                    }
                }
            }
            else
            {
                sendMailRequestEvent.MarkAsAlliance(Model.Mail.MailCategory == Com.Elroria.Millennium.Protobuf.Mail.Category.Alliance);
            }

            List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition> positions = new List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition>();
            List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark> bookmarks = new List<Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark>();

            // Entries with coordinates go to positions and all others to bookmarks, e.g. two
            // positions and one bookmark give lists of sizes 2 and 1.
            for (int i = 0; i < _attachments.Count; i++)
            {
                if (_attachments[i].Coordinates != null)
                {
                    positions.Add(_attachments[i].Coordinates);
                }
                else
                {
                    bookmarks.Add(_attachments[i].Bookmark);
                }
            }

            sendMailRequestEvent.Set(positions);
            sendMailRequestEvent.Set(bookmarks);

            EventsManager.SendEvent(sendMailRequestEvent);
        }

        /// <summary>
        /// Confirm callback of the empty-subject dialog: the receiver and body checks run again,
        /// but the subject check is skipped.
        /// </summary>
        void OnSendWithoutSubject()
        {
            SendMail(true);
        }

        /// <summary>
        /// Cancel callback of the empty-subject dialog: nothing is sent and the form stays as it
        /// is, so the player can add a subject.
        /// </summary>
        void OnCancelEmptySubject()
        {
        }
    }
}
