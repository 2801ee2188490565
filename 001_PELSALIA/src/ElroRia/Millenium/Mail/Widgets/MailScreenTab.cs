/*
 * A mail tab for one category that lists that category's mails, tracks which ones the user
 * selects, and turns Read and Delete presses into request events carrying the selected ids.
 * Selection lives in _selected: entry callbacks add or remove ids, and after each change the
 * button labels and interactability are refreshed from its count. When a MailsUpdatedEvent for the
 * same category arrives, the list is rebuilt from the event's mails, entries whose ids are still
 * in _selected stay marked, and the unread label is reloaded. Listeners are added in AddListeners
 * and all removed in RemoveListeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELSALIA.Millennium;
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Millenium.Mail.Events;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Mail.Parameters;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
    public class MailScreenTab : TabWidget<ScreenParameters>
    {
        [SlotConstrain(typeof(LabelWidget))] [SerializeField]
        private LabelSlotContent UnreadMails;

        [SlotConstrain(typeof(EntryList))] [SerializeField]
        private EntryListSlotContent MailList;

        [SlotConstrain(typeof(DefaultButtonWidget))] [SerializeField]
        protected DefaultButtonSlotContent ReadAction;

        [SlotConstrain(typeof(DefaultButtonWidget))] [SerializeField]
        protected DefaultButtonSlotContent DeleteAction;

        [SlotConstrain(typeof(ImageWidget))] [SerializeField]
        private ImageSlotContent Background;
        
        [SerializeField] private AssetReference _mailDetailsScreenReference;
        /// <summary>
        /// Category this tab shows. Both incoming event handlers compare against it, so updates for
        /// other categories are ignored.
        /// </summary>
        [SerializeField] private Category _tabType = Category.SNEWS;

        /// <summary>
        /// Ids of the currently selected mails. The count drives the button labels and whether Read
        /// and Delete can be pressed.
        /// </summary>
        private List<string> _selected = new List<string>();

        /// <summary>
        /// Both actions start disabled because nothing is selected yet. Promise.Sequence runs the
        /// spawns one after another in the listed order, each after the previous promise resolves.
        /// </summary>
        protected override IPromise InitializeData()
        {
            MailList.Parameters.EntriesParameters = GetListParameters(Systems.Get<MailSystem>().GetMailsByType(_tabType));

            ReadAction.Parameters.Action = OnReadMails;
            DeleteAction.Parameters.Action = OnDeleteMails;
            ReadAction.Parameters.Enabled = false;
            DeleteAction.Parameters.Enabled = false;

            return Promise.Sequence(
                () => base.InitializeData(),
                () => base.SpawnContentInLayout(UnreadMails, UnreadMails.Parameters),
                () => base.SpawnContentInLayout(MailList, MailList.Parameters),
                () => base.SpawnContentInLayout(ReadAction, ReadAction.Parameters),
                () => base.SpawnContentInLayout(Background, Background.Parameters),
                () => base.SpawnContentInLayout(DeleteAction, DeleteAction.Parameters));
        }

        /// <summary>
        /// Writes the count into the label's localized text, using the label's LocId.
        /// </summary>
        private void RefreshUnreadMails(int unreadCount)
        {
            UnreadMails.As<LabelWidget>().SetText(UnreadMails.Parameters.LocId, unreadCount);
        }

        /// <summary>
        /// The selection is cleared first, and the read request carries the copy of the ids that
        /// ClearSelection returns.
        /// </summary>
        private void OnReadMails()
        {
            var mailIds = ClearSelection();
            EventsManager.SendEvent(new ReadMailRequestEvent()
                .Set(mailIds, _tabType)
            );
        }

        private List<string> ClearSelection()
        {
            // A copy is needed because _selected is emptied below, while the copy is still sent in
            // the unselect event and returned to the caller.
            List<string> selected = new List<string>(_selected);
            EventsManager.SendEvent(new UnselectMailEntriesEvent()
                .Set(selected, _tabType)
            );
            _selected.Clear();

            // With _selected now empty, both buttons show a count of zero and become
            // non-interactable.
            UpdateButtons();
            return selected;
        }

        /// <summary>
        /// Same order as OnReadMails: the selection is cleared, then the delete request is sent
        /// with the copied ids.
        /// </summary>
        private void OnDeleteMails()
        {
            var mailIds = ClearSelection();
            EventsManager.SendEvent(new DeleteMailRequestEvent()
                .Set(mailIds, _tabType)
            );
        }

        /// <summary>
        /// The list is capped at the config's MaxShowedMailPerCategoryAmount. With 120 mails and a
        /// cap of 50, entries are built only for the first 50, in the order given. Each entry's
        /// selected flag comes from _selected, so a rebuild keeps existing selections.
        /// </summary>
        private List<object> GetListParameters(List<MailData> mails)
        {
            var parameters = new List<object>();
            for (int i = 0; i < Mathf.Min(mails.Count,
                     Systems.Get<MailSystem>().Config.MaxShowedMailPerCategoryAmount); i++)
            {
                parameters.Add(new MailEntryParameters(mails[i], OnMailOpen, OnMailSelect,
                    _selected.Contains(mails[i].MailId)));
            }

            return parameters;
        }

        /// <summary>
        /// Opens the details screen with the chosen mail plus this category's mail list, fetched
        /// again from MailSystem.
        /// </summary>
        private void OnMailOpen(MailData mailData)
        {
            EventsManager.SendEvent(
                new OpenScreen().Set(_mailDetailsScreenReference.AssetName,
                    new MailDetailsScreenParameters()
                        .Set(mailData, Systems.Get<MailSystem>().GetMailsByType(_tabType)), -1)
            );
        }

        /// <summary>
        /// A true state adds the id. A false state removes its first occurrence, and an id that is
        /// not in the list leaves it unchanged.
        /// </summary>
        private void OnMailSelect(MailData mailData, bool state)
        {
            if (state)
            {
                _selected.Add(mailData.MailId);
            }
            else
            {
                _selected.Remove(mailData.MailId);
            }

            UpdateButtons();
        }

        /// <summary>
        /// Both labels show the selection count through each button's LocId, and both actions can
        /// be pressed only while at least one mail is selected. Selecting 3 mails shows 3 and
        /// enables both; clearing them shows 0 and disables both.
        /// </summary>
        private void UpdateButtons()
        {
            ReadAction.As<DefaultButtonWidget>().SetText(ReadAction.Parameters.LocId, _selected.Count);
            DeleteAction.As<DefaultButtonWidget>().SetText(DeleteAction.Parameters.LocId, _selected.Count);
            ReadAction.As<DefaultButtonWidget>().Interactable = _selected.Count > 0;
            DeleteAction.As<DefaultButtonWidget>().Interactable = _selected.Count > 0;
        }

        /// <summary>
        /// Subscribes to list refreshes and unread-count changes; both handlers filter by this
        /// tab's category.
        /// </summary>
        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners()
                .Add<MailsUpdatedEvent>(OnMailsUpdated)
                .Add<MailsReadUpdateEvent>(OnMailsReadUpdate);
        }

        /// <summary>
        /// Only unread counts for this tab's category update the label.
        /// </summary>
        private void OnMailsReadUpdate(MailsReadUpdateEvent eventData)
        {
            if (_tabType == eventData.MailCategory)
            {
                RefreshUnreadMails(eventData.UnreadCount);
            }
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // RemoveAll drops every listener registered on this tab, including the two added in
            // AddListeners.
            this.Listeners().RemoveAll();
        }

        public override void Dispose()
        {
            base.Dispose();
            // The selection is emptied after the base dispose has run.
            _selected.Clear();
        }

        /// <summary>
        /// The check on the EntryList skips updates while the slot has no EntryList. The unread
        /// count is read from MailSystem rather than taken from the event.
        /// </summary>
        private void OnMailsUpdated(MailsUpdatedEvent eventData)
        {
            if (eventData.MailCategory == _tabType &&
                MailList.As<EntryList>() != null)
            {
                MailList.Parameters.EntriesParameters = GetListParameters(eventData.Mails);
                MailList.As<EntryList>().UpdateData(MailList.Parameters);
                RefreshUnreadMails(Systems.Get<MailSystem>().GetUnreadMailsCountByCategory(_tabType));
            }
        }

        /// <summary>
        /// Applies the starting button state and unread count after the base initialization
        /// callback has run.
        /// </summary>
        public override void OnInitialized()
        {
            base.OnInitialized();
            UpdateButtons();
            RefreshUnreadMails(Systems.Get<MailSystem>().GetUnreadMailsCountByCategory(_tabType));
        }
    }
}
