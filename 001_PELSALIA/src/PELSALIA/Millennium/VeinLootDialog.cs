/*
 * Dialog that lists loot in a scrolling entry list. A "received" section shows amounts and a
 * "remaining" section shows ids only, each under its own separator label. The parameters object
 * carries both lists and an optional title. InitializeData first builds the list's entry
 * parameters, then spawns the title bar, the list and the close button. OnInitialized then applies
 * spacing to the list.
 */
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class VeinLootDialogParameters : DialogParameters
    {
        public LocalizationKey TitleKey;
        public List<Quantity> ReceivedRewards;
        public List<int> RemainingRewards;

        /// <summary>
        /// titleKey defaults to null, which leaves the dialog's own _titleKey in use.
        /// </summary>
        public VeinLootDialogParameters Set(List<Quantity> receivedRewards, List<int> remainingRewards, LocalizationKey titleKey = null)
        {
            ReceivedRewards = receivedRewards;
            RemainingRewards = remainingRewards;
            TitleKey = titleKey;
            return this;
        }
    }

    public class VeinLootDialog : DialogWidgetBase<VeinLootDialogParameters>
    {
        [SerializeField]
        private LocalizationKey _titleKey;

        [SerializeField]
        private LocalizationKey _receivedKey;

        [SerializeField]
        private LocalizationKey _remainingKey;

        [SerializeField, SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent ScrollableContent;

        [SerializeField, SlotConstrain(typeof(DialogTitleBar))]
        protected DialogTitleBarSlotContent Title;

        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent CloseButton;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent SeparatorEntry;

        [SerializeField]
        protected int Spacing = 10;


        /// <summary>
        /// The title is the model's key when one is given, else the dialog's own.
        /// </summary>
        protected override IPromise InitializeData()
        {
            // Entries are built before the list is spawned, so the spawn receives filled
            // parameters.
            CreateParametersForEntries();
            Title.Parameters.LocId = Model.TitleKey ?? _titleKey;
            Title.Parameters.Close = Close;
            CloseButton.Parameters.Action = Close;

            return Promise.All(
                SpawnContentInLayout(Title, Title.Parameters),
                SpawnContentInLayout(ScrollableContent, ScrollableContent.Parameters),
                SpawnContentInLayout(CloseButton, CloseButton.Parameters));
        }

        public override void OnInitialized()
        {
            // Spacing is set on the list widget itself, not through its parameters.
            ScrollableContent.As<EntryList>().SetSpacing(Spacing);
            base.OnInitialized();
        }

        protected void AddSeparator(LocalizationKey localizationKey)
        {
            var separatorEntryParameters = SeparatorEntry.Parameters.Clone();
            separatorEntryParameters.LocId = localizationKey;
            // EntriesParameters and EntryPrefabs are parallel lists. Each entry appends one item
            // to both, so index i in one matches index i in the other.
            ScrollableContent.Parameters.EntriesParameters.Add(separatorEntryParameters);
            ScrollableContent.Parameters.EntryPrefabs.Add(SeparatorEntry.Content);
        }

        protected void AddReward(int wodId, long amount)
        {
            // An amount of 0 gives no value text, which is how remaining rewards appear without a
            // number. A positive amount such as 1500 is formatted by the localization system.
            var value = amount > 0 ? Systems.Get<LocalizationSystem>().Number(amount) : null; 
            var rewardEntryParameters = new OneTimeRewardEntryParameters().Set(wodId, (int)amount, value);
            ScrollableContent.Parameters.EntriesParameters.Add(rewardEntryParameters);
            // Reward rows use the list's default entry prefab, unlike separators.
            ScrollableContent.Parameters.EntryPrefabs.Add(ScrollableContent.Parameters.EntryPrefab);
        }

        protected void CreateParametersForEntries()
        {
            // New lists on each initialization keep entries from an earlier model from piling up.
            ScrollableContent.Parameters.EntriesParameters = new List<object>();
            ScrollableContent.Parameters.EntryPrefabs = new List<Widget>();

            // A section and its separator are added only when its list is non-null and non-empty.
            if (Model.ReceivedRewards != null && Model.ReceivedRewards.Count > 0)
            {
                AddSeparator(_receivedKey);
                for (int i = 0; i < Model.ReceivedRewards.Count; i += 1)
                {
                    AddReward(Model.ReceivedRewards[i].WodId, Model.ReceivedRewards[i].Amount);
                }
            }

            if (Model.RemainingRewards != null && Model.RemainingRewards.Count > 0)
            {
                AddSeparator(_remainingKey);
                for (int i = 0; i < Model.RemainingRewards.Count; i += 1)
                {
                    // Remaining rewards have no amount, so 0 is passed and the row shows no
                    // number.
                    AddReward(Model.RemainingRewards[i], 0);
                }
            }
        }
    }
}
