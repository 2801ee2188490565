/*
 * Shows a reward dialog with a title, a confirm button, an optional secondary button that opens
 * the event, and a reward list. It can also show information text, a milestone progress bar and a
 * message. InitializeData copies the model into the parameters of the title bar, the action bar
 * and the slots, then spawns all needed slots at once with Promise.All. Optional parts are spawned
 * only when their model field is set. The secondary button opens the event for the model's type
 * and closes the dialog.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Mail.Widgets;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Serialization;

namespace PELSALIA.Millennium
{
    public class MtfRewardDialog : DialogWidget<MtfRewardDialogParameters>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent Message;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent Information;
        [SerializeField, SlotConstrain(typeof(MtfMilestoneProgress))] protected SlotContent MilestoneProgress;
        [SerializeField, SlotConstrain(typeof(EntryList))] protected EntryListSlotContent Rewards;

        private LocalizationSystem _localizationSystem;

        /// <summary>
        /// LocalizationSystem is cached before base.Awake because GetRewards uses it to format
        /// amounts.
        /// </summary>
        protected override void Awake()
        {
            _localizationSystem = Systems.Get<LocalizationSystem>();

            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            TitleBar.Parameters.TitleFormat = Model.Title;
            var action = Model.ButtonText;
            // The model's ButtonText takes priority, and the serialized _affirmativeKey is used
            // when it is null.
            ActionBar.Parameters.Affirmative.LocId = action ?? _affirmativeKey;
            ActionBar.Parameters.Affirmative.Action = Model.Affirmative;

            // The secondary button appears only when a key has been assigned in the inspector.
            if (_shippingGoalsKey != null)
            {
                ActionBar.Parameters.Secondary.Enabled = true;
                ActionBar.Parameters.Secondary.Visible = true;
                ActionBar.Parameters.Secondary.LocId = _shippingGoalsKey;
            }
            else
            {
                ActionBar.Parameters.Secondary.Enabled = false;
                ActionBar.Parameters.Secondary.Visible = false;
            }

            // Model.Rewards must not be null, because GetRewards iterates over it with foreach.
            Rewards.Parameters.EntriesParameters = GetRewards(Model.Rewards);

            var promiseList = new List<IPromise>();
            promiseList.Add(base.InitializeData());
            promiseList.Add(SpawnContentInLayout(Rewards, Rewards.Parameters));

            if (!string.IsNullOrEmpty(Model.Info))
            {
                Information.Parameters.Text = Model.Info;
                promiseList.Add(SpawnContentInLayout(Information, Information.Parameters));
            }

            // The bar receives only CurrentPoints and Type; PreviousPoints is not passed to it.
            if (Model.ShowProgressBar)
            {
                promiseList.Add(SpawnContentInLayout(MilestoneProgress,
                    new MtfMilestoneProgressParameters(Model.CurrentPoints, Model.Type)));
            }

            if (!string.IsNullOrEmpty(Model.Message))
            {
                Message.Parameters.Text = Model.Message;
                promiseList.Add(SpawnContentInLayout(Message, Message.Parameters));
            }

            // All the spawns run concurrently, and the returned promise resolves once every one of
            // them has finished.
            return Promise.All(promiseList);
        }

        [SerializeField] private LocalizationKey _affirmativeKey;
        [SerializeField] private LocalizationKey _shippingGoalsKey;

        protected override void OnSecondary()
        {
            Systems.Get<MtfSystem>().ViewMtfEvent(Model.Type);
            Close();
        }

        /// <summary>
        /// Builds one entry per dictionary pair, in the dictionary's enumeration order. The key is
        /// cast to int, and the value is passed both raw and formatted by
        /// LocalizationSystem.Number. For example, a pair (12, 1500) becomes an entry with 12,
        /// 1500, the formatted text and an empty string.
        /// </summary>
        protected List<object> GetRewards(Dictionary<long, double> rewards)
        {
            var list = new List<object>();

            foreach (var pair in rewards)
            {
                var amount = _localizationSystem.Number(pair.Value, 0);

                list.Add(new MailDetailsItemListEntryParameters().Set((int)pair.Key, pair.Value, amount, string.Empty));
            }

            return list;
        }

    }

    public class MtfRewardDialogParameters : DialogParameters
    {
        public string Title;
        public string Message;
        public string Info;
        /// <summary>
        /// Through FormerlySerializedAs, data saved under the name TitleText loads into this field.
        /// </summary>
        [FormerlySerializedAs("TitleText")] public string ButtonText_DoNotUse;
        public LocalizationKey ButtonText;
        public bool ShowProgressBar;
        public bool TitleClose = true;
        public Dictionary<long, double> Rewards;
        public MtfSeasonType Type;

        public long PreviousPoints;
        public long CurrentPoints;
    }
}
