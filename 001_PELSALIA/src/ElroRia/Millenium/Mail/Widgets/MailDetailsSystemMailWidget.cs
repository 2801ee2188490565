/*
 * Shows the details of a system mail by filling a fixed set of slots (sender, body, vault level,
 * unlocked slots, unlocked buildings, resources, items) that the mail's configuration enables.
 * UpdateModelAndParams reads the model, and if the mail has no details yet it listens for
 * SystemMailDetailsUpdatedEvent and sends a details request. UpdateAndSpawnContent then clears the
 * old widgets and spawns only the sections whose data is present. If details are missing, nothing
 * is spawned until the reply for the same MailId arrives and the handler spawns again. The
 * listener is removed in RemoveListeners, in Dispose, and before each new request.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Mail.Config;
using ElroRia.Millenium.Mail.Parameters;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Mail.Events;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
    /// <summary>
    /// Widget that renders one system mail's content; it expects Model.MailData to be a
    /// MailSystemInboxData.
    /// </summary>
    public sealed class MailDetailsSystemMailWidget : MailDetailsContentWidget
    {
#region UI_SLOTS

        [SerializeField]
        [SlotConstrain(typeof(MailDetailsSenderWidget))]
        private StringSlotContent MailSender;

        [SerializeField]
        [SlotConstrain(typeof(MailDetailsBodyWidget))]
        private StringSlotContent MailBody;

        [SerializeField]
        [SlotConstrain(typeof(MailDetailsListWithHeaderWidget))]
        private MailDetailsListWithHeaderSlotContent ResourceList;

        [SerializeField]
        [SlotConstrain(typeof(MailDetailsListWithHeaderWidget))]
        private MailDetailsListWithHeaderSlotContent ItemsList;

        [SerializeField]
        [SlotConstrain(typeof(CustomOneTimeRewardEntry))]
        private SlotContent UnlockedSlotsEntry;

        [SerializeField]
        [SlotConstrain(typeof(MailDetailsListWithHeaderWidget))]
        private MailDetailsListWithHeaderSlotContent UnlockedList;

        [SerializeField]
        [SlotConstrain(typeof(LabelWithImage))]
        private LabelWithImageSlotContent VaultEntry;

        /// <summary>
        /// Formatted with the mail's VaultLevel to build the vault entry label.
        /// </summary>
        [SerializeField]
        private LocalizationKey _vaultLevelLocalizationKey;

#endregion

        /// <summary>
        /// Cast from Model.MailData on each model refresh, so every spawn reads the current mail; a
        /// different mail type makes the cast throw InvalidCastException.
        /// </summary>
        private MailSystemInboxData _currentModel;

        protected override IPromise InitializeData()
        {
            // The model must be refreshed first, because UpdateAndSpawnContent reads _currentModel
            // and its HasDetails flag.
            UpdateModelAndParams();

            // If details are still pending, this resolves at once with nothing spawned; the
            // content appears later from the event handler.
            return UpdateAndSpawnContent();
        }

        /// <summary>
        /// The listener is removed by the reply for the mail shown, so one details request is
        /// answered at most once.
        /// </summary>
        private void OnSystemMailDetailsUpdatedEvent(SystemMailDetailsUpdatedEvent eventData)
        {
            // Replies for other mails are ignored, so a late reply for a mail shown earlier cannot
            // fill this view.
            if (_currentModel.MailId == eventData.MailSystemData.MailId)
            {
                // The listener is removed before spawning, so another update for the same mail
                // does not spawn the content a second time.
                EventsManager.RemoveListener<SystemMailDetailsUpdatedEvent>(OnSystemMailDetailsUpdatedEvent);
                // The returned promise is not awaited here; the spawn runs on its own.
                UpdateAndSpawnContent();
            }
        }

        private void UpdateModelAndParams()
        {
            // Removing the listener first keeps repeated calls, for example from ApplyParameters,
            // from registering the handler twice.
            EventsManager.RemoveListener<SystemMailDetailsUpdatedEvent>(OnSystemMailDetailsUpdatedEvent);

            _currentModel = (MailSystemInboxData)Model.MailData;
            if (!_currentModel.HasDetails)
            {
                EventsManager.AddListener<SystemMailDetailsUpdatedEvent>(OnSystemMailDetailsUpdatedEvent);
                // Asks for the missing details; the answer comes back as
                // SystemMailDetailsUpdatedEvent.
                EventsManager.SendEvent(new GetSystemMailDetailsRequestEvent().Set(_currentModel));
            }
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            EventsManager.RemoveListener<SystemMailDetailsUpdatedEvent>(OnSystemMailDetailsUpdatedEvent);
        }

        /// <summary>
        /// Called when a new mail is pushed into an existing widget; it refreshes the model and
        /// rebuilds the content without waiting for the spawn.
        /// </summary>
        public override void ApplyParameters(MailDataParameters parameters)
        {
            base.ApplyParameters(parameters);

            UpdateModelAndParams();
            UpdateAndSpawnContent();
        }

        private IPromise UpdateAndSpawnContent()
        {

            // Old widgets are cleared even when details are missing, so the previous mail's
            // content never stays on screen while a request is pending.
            ClearWidgets();

            if (!_currentModel.HasDetails)
            {
                return Promise.Resolved();
            }

            // Spawns are stored as factories, so none of them starts until Promise.Sequence runs
            // them in the order they were added: sender, body, vault, unlocked slots, unlocked
            // list, resources, items.
            var promises = new List<System.Func<IPromise>>();
            var mailSystem = Systems.Get<MailSystem>();

            if (mailSystem.HasContentType(_currentModel.Configuration, MailContentType.Sender))
            {
                MailSender.Parameters.Text = mailSystem.GetSystemSenderName();
                promises.Add(() => SpawnContentInLayout(MailSender, MailSender.Parameters));
                UsedSlots.Add(MailSender);
            }

            if (mailSystem.HasContentType(_currentModel.Configuration, MailContentType.BodyText))
            {
                MailBody.Parameters.Text = mailSystem.GetTextWithFormatting(_currentModel, MailContentType.BodyText);
                promises.Add(() => SpawnContentInLayout(MailBody, MailBody.Parameters));
                UsedSlots.Add(MailBody);
            }

            // A vault section needs both the content type and a level above zero; a level of 0
            // hides it.
            if (mailSystem.HasContentType(_currentModel.Configuration, MailContentType.VaultLevelUp) && _currentModel.VaultLevel > 0)
            {
                VaultEntry.Parameters.LabelParameters.LocalizedText = _vaultLevelLocalizationKey.Text(_currentModel.VaultLevel);
                promises.Add(() => SpawnContentInLayout(VaultEntry, VaultEntry.Parameters));
                UsedSlots.Add(VaultEntry);
            }

            if (mailSystem.HasContentType(_currentModel.Configuration, MailContentType.UnlockedSlotsEntry) && _currentModel.UnlockedSlotsData != null)
            {
                // The model's UnlockedSlotsData object is passed straight in as the slot's
                // parameters.
                promises.Add(() => SpawnContentInLayout(UnlockedSlotsEntry, _currentModel.UnlockedSlotsData));
                UsedSlots.Add(UnlockedSlotsEntry);
            }

            if (mailSystem.HasContentType(_currentModel.Configuration, MailContentType.UnlockedBuildingList) && _currentModel.UnlockedData != null)
            {
                UnlockedList.Parameters.ListParameters = _currentModel.UnlockedData;
                promises.Add(() => SpawnContentInLayout(UnlockedList, UnlockedList.Parameters));
                UsedSlots.Add(UnlockedList);
            }

            if (mailSystem.HasContentType(_currentModel.Configuration, MailContentType.ResourceList) && _currentModel.ResourceList != null)
            {
                ResourceList.Parameters.ListParameters = _currentModel.ResourceList;
                // The header text uses the content type returned by GetResourceListContentType for
                // this configuration, not ResourceList itself.
                ResourceList.Parameters.HeaderLeftText = mailSystem.GetTextWithFormatting(_currentModel, mailSystem.GetResourceListContentType(_currentModel.Configuration));
                promises.Add(() => SpawnContentInLayout(ResourceList, ResourceList.Parameters));
                UsedSlots.Add(ResourceList);
            }

            if (mailSystem.HasContentType(_currentModel.Configuration, MailContentType.ItemsList) && _currentModel.ItemsList != null)
            {
                ItemsList.Parameters.ListParameters = _currentModel.ItemsList;
                ItemsList.Parameters.HeaderLeftText = mailSystem.GetTextWithFormatting(_currentModel, MailContentType.ItemsList);
                promises.Add(() => SpawnContentInLayout(ItemsList, ItemsList.Parameters));
                UsedSlots.Add(ItemsList);
            }

            // With no enabled sections, an already resolved promise is returned.
            return promises.Count > 0 ? Promise.Sequence(promises) : Promise.Resolved();
        }

        public override void Dispose()
        {
            base.Dispose();

            EventsManager.RemoveListener<SystemMailDetailsUpdatedEvent>(OnSystemMailDetailsUpdatedEvent);
        }
    }
}
