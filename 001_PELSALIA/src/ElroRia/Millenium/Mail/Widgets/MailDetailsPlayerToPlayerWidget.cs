/*
 * Shows the message thread of a player-to-player mail in a dynamic list and fetches the thread's
 * details on demand. Each time the model is read, UpdateModelAndParams either fills the list
 * parameters from messages the mail already holds, or registers a details listener and sends a
 * request for the details. The reply handler then runs UpdateContent, which repeats that path and
 * pushes the parameters to the spawned list. A mails-updated event for the shown mail also
 * refreshes the content and asks for the mail to be marked read when it is unread. The details
 * listener is removed on reply, on RemoveListeners and on Dispose.
 */
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Millenium.Mail.Events;
using ElroRia.Millenium.Mail.Parameters;
using ElroRia.Moonshots.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace ElroRia.Millenium.Mail.Widgets
{
    public sealed class MailDetailsPlayerToPlayerWidget : MailDetailsContentWidget
    {
        [SerializeField, SlotConstrain(typeof(DynamicEntryList))] private DynamicEntryListSlotContent MessageList;

        private MailPlayerData _currentModel;

        protected override IPromise InitializeData()
        {
            UpdateModelAndParams();

            // A height of -1 leaves the viewport size already set on the list parameters; any
            // other value overrides its y.
            if (Model.DynamicListHeight != -1)
            {
                MessageList.Parameters.ViewportSize.y = Model.DynamicListHeight;
            }

            // Spawns the list with the parameters prepared above; if details were requested
            // instead, the list is filled later through UpdateContent.
            return Promise.All(SpawnContentInLayout(MessageList, MessageList.Parameters));
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<MailsUpdatedEvent>(OnMailsUpdatedEvent);
        }

        private void OnMailsUpdatedEvent(MailsUpdatedEvent eventData)
        {
            // Updates that do not include the mail this widget shows are ignored.
            if (eventData.Mails.Contains(Model.MailData))
            {
                UpdateModelAndParams();
                UpdateContent();

                if (!Model.MailData.IsRead)
                {
                    // Marks only this mail as read, sending its id alone in a list together with
                    // the mail's category.
                    EventsManager.SendEvent(new ReadMailRequestEvent().Set(new List<string>() { Model.MailData.MailId }, Model.MailData.MailCategory));
                }
            }
        }

        private void OnPlayerMailDetailsUpdatedEvent(PlayerMailDetailsUpdatedEvent eventData)
        {
            // Acts once, on the reply for the mail shown: a reply for another mail leaves the
            // listener in place.
            if (_currentModel.MailId == eventData.MailData.MailId)
            {
                EventsManager.RemoveListener<PlayerMailDetailsUpdatedEvent>(OnPlayerMailDetailsUpdatedEvent);
                UpdateContent();
            }
        }

        private void UpdateModelAndParams()
        {
            //Clears the event here to prevent the possibility of this widget to receive the updates even if it is destroyed
            EventsManager.RemoveListener<PlayerMailDetailsUpdatedEvent>(OnPlayerMailDetailsUpdatedEvent);
            // The cast requires the shown mail to be player mail; the cached reference is what the
            // reply handler compares mail ids against.
            _currentModel = (MailPlayerData)Model.MailData;
            if (!_currentModel.HasDetails)
            {
                EventsManager.AddListener<PlayerMailDetailsUpdatedEvent>(OnPlayerMailDetailsUpdatedEvent);
                EventsManager.SendEvent(new GetPlayerMailDetailsRequestEvent().Set(_currentModel));
            }
            else
            {
                MessageList.Parameters.EntriesParameters.Clear();
                MessageList.Parameters.EntriesIds.Clear();
                // Entries are copied into a new list, so the list parameters do not share the
                // mail's own message collection.
                MessageList.Parameters.EntriesParameters = new List<object>(_currentModel.MessageList);
            }
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // Clears every listener registered through this.Listeners(), including the
            // mails-updated one added in AddListeners.
            this.Listeners().RemoveAll();
            EventsManager.RemoveListener<PlayerMailDetailsUpdatedEvent>(OnPlayerMailDetailsUpdatedEvent);
        }

        public override void ApplyParameters(MailDataParameters parameters)
        {
            base.ApplyParameters(parameters);
            // Rebuilds the entries for the newly applied mail and pushes them to the list widget
            // that is already spawned.
            UpdateContent();
        }

        private void UpdateContent()
        {
            UpdateModelAndParams();
            MessageList.As<DynamicEntryList>().UpdateData(MessageList.Parameters);
        }

        public override void Dispose()
        {
            base.Dispose();
            EventsManager.RemoveListener<PlayerMailDetailsUpdatedEvent>(OnPlayerMailDetailsUpdatedEvent);
        }
    }
}
