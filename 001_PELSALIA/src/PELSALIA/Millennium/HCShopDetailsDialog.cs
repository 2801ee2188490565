/*
 * Shows the full contents of a hard-currency shop offer in a dialog: a header with the amount,
 * extra amount info and an optional vault-upgraded entry, and a list of consumable reward entries.
 * InitializeData fills the list and action bar parameters first. It then runs base initialization,
 * spawns the header and spawns the list, in that order, through Promise.Sequence. The dialog
 * switches to a smaller size config when the offer has few contents, and lets the model supply its
 * own action bar parameters.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class HCShopDetailsDialog : DialogWidget<HcShopDetailsDialogParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(HCShopDetailsHeader))]
        protected SlotContent Header = default;

        [SerializeField]
        [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent Contents = default;

        /// <summary>
        /// Contents counts strictly below this value select _lowRewardsSize; with the default 5, an
        /// offer of 4 pieces uses the small size and one of 5 pieces keeps Size.
        /// </summary>
        [SerializeField] private int _lowRewardsThreshold = 5;
        [SerializeField] private DialogSizeConfig _lowRewardsSize = default;
        [SerializeField] private LocalizationKey _extraInfoFormat = default;

        protected override IPromise InitializeData()
        {
            Contents.Parameters.EntriesParameters = GetContentsParameters();
            // The affirmative button shows Model.Price as its text, with LocId cleared and the
            // background sprite removed.
            ActionBar.Parameters.Affirmative.LocId = null;
            ActionBar.Parameters.Affirmative.LocalizedText = Model.Price;
            ActionBar.Parameters.Background.Sprite = null;

            MillenniumPaymentsSystem paymentsSystem = Systems.Get<MillenniumPaymentsSystem>();
            var amountItemInfo = paymentsSystem.GetHcAmountFormatted(Model.Contents, _extraInfoFormat);

            var headerParams = new HcShopDetailsHeaderParameters()
                .SetShowVaultUpgradedEntry(Model.ShouldShowVaultUpgradedEntry)
                .Set(Model.HcAmount)
                .SetAmountInfo(amountItemInfo);

            // Each step starts only after the previous promise resolves, so the header and
            // contents are spawned into the layout only once base initialization has finished.
            return Promise.Sequence(() => base.InitializeData(),
                    () => SpawnContentInLayout(Header, headerParams),
                    () => SpawnContentInLayout(Contents, Contents.Parameters)
                );
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            SetTitle(Model.Title);
        }

        protected override DialogSizeConfig GetDialogSizeConfig()
        {
            // Null Contents falls through to the default Size.
            if (Model.Contents != null && Model.Contents.Count < _lowRewardsThreshold)
            {
                return _lowRewardsSize;
            }
            return Size;
        }

        protected override DialogActionBarParameters GetDialogActionBarParameters()
        {
            // A model-supplied action bar takes precedence over the dialog's serialized one.
            if (Model.DialogActionBarParameters != null)
            {
                return Model.DialogActionBarParameters;
            }

            return ActionBar.Parameters;
        }

        // CONTENTS -----------------------------------------------------------
        protected List<object> GetContentsParameters()
        {
            var rewardParameters = new List<object>();

            ConsumablesSystem consumablesSystem = Systems.Get<ConsumablesSystem>();
            // Pieces whose WodId has no consumable are skipped, so the list can hold fewer entries
            // than Contents; each Amount is cast to int.
            for (int i = 0; i < Model.Contents.Count; i++)
            {
                var piece = Model.Contents[i];
                if (consumablesSystem.GetConsumableByWod(piece.WodId) != null)
                {
                    // A null HighlightItems list means no entry is highlighted.
                    bool highlight = Model.HighlightItems != null && Model.HighlightItems.Contains(piece.WodId);
                    rewardParameters.Add(new ElroRia.Millenium.Consumables.Widgets.ConsumableRewardEntryParameters(piece.WodId, (int)piece.Amount, highlight));
                }
            }

            return rewardParameters;
        }

        public void SetTitle(LocalizationKey newTitle)
        {
            // A null title leaves the current title bar text untouched.
            if (newTitle == null)
            {
                return;
            }

            DialogTitleBar titleBar = TitleBar.As<DialogTitleBar>();

            // Unity object truthiness: false when As returned null or the bar has been destroyed.
            if (titleBar)
            {
                titleBar.SetTitle(newTitle.Key);
            }
         }
    }
}
