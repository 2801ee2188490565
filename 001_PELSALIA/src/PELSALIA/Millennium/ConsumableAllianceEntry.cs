/*
 * Consumable list entry with alliance catalog behavior. When the model's store is the alliance
 * catalog, it loads a vote widget on demand into a container and shows a highlight once the player
 * has voted. Store and catalog update events refresh the stock text and the vote count. The amount
 * text shows a localized stock count, or an infinite label outside the catalog. Dispose releases
 * the vote widget and turns the amount and action icon back on.
 */
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Consumables.Widgets;
using ElroRia.Millenium.Consumables.Widgets.Dialogs;
using ElroRia.Millenium.Consumables.Widgets.Items;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Inventory.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    using ElroRia.Millenium.Alliance;
    using ElroRia.Millenium.Consumables.Widgets.Items;
    using System.Collections.Generic;

    public class ConsumableAllianceEntry : ConsumableEntry
    {
        [SerializeField]
        protected RectTransform AllianceVoteContainer;
        [SerializeField]
        protected ImageMoonshots VoteHighlight;
        [SerializeField]
        private AssetReference _allianceVote;
        [SerializeField]
        LocalizationKey _inStockKey;
        [SerializeField]
        LocalizationKey _infiniteKey;
        /// <summary>
        /// Prevents a second asynchronous widget load from starting while one is pending; cleared
        /// when the load finishes or the container is hidden.
        /// </summary>
        bool _startedLoadingAsset;

        private bool IsAllianceCatalog
        {
            get { return ConsumablesSystem.AllianceCatalogId == Model.ConsumableStoreId; }
        }

        public override void ApplyParameters(ConsumableEntryParameters parameters)
        {
            SetAllianceVote();

            base.ApplyParameters(parameters);
        }


        protected override void AddListeners()
        {
            base.AddListeners();

            this.Listeners()
                .Add<AllianceCatalogUpdatedEvent>(OnAllianceCatalogUpdatedEvent)
                .Add<AllianceStoreUpdatedEvent>(OnAllianceStoreUpdatedEvent);
        }

        public override void Dispose()
        {
            // Disposes the vote widget and turns the amount and action icon back on.
            if (_voteWidget != null)
            {
                _voteWidget.Dispose();
                _voteWidget = null;
                OwnAmount.gameObject.SetActive(true);
                ActionIcon.gameObject.SetActive(true);
            }

            ShowVoteHighlight(false);
            
            base.Dispose();
        }

        protected override string GetOwnAmountText(long amount)
        {
            // Example: 12 in stock gives the in-stock text with a localized 12; 0 gives nothing in
            // the alliance catalog and the infinite label in any other store.
            return amount > 0
                ? _inStockKey.Text(Systems.Get<LocalizationSystem>().Number(amount))
                : IsAllianceCatalog ? string.Empty : _inStockKey.Text(_infiniteKey.Text());
        }

        ConsumableAllianceVote _voteWidget;


        void OnAllianceStoreUpdatedEvent(AllianceStoreUpdatedEvent eventData)
        {
            ValueStat stat;
            eventData.AllianceStoreInventory.TryGetValue(Model.ConsumableId, out stat);

            // A consumable missing from the store inventory counts as 0 stock; the label is
            // rewritten only when the value differs from Amount.
            var newAmount = stat != null ? (long)stat.Value : 0L;
            if (newAmount != Amount)
            {
                OwnAmount.Text = GetOwnAmountText(newAmount);
                Amount = newAmount;
            }
        }


        void OnAllianceCatalogUpdatedEvent(AllianceCatalogUpdatedEvent eventData)
        {
            List<long> votes;
            eventData.AllianceCatalogWishInventory.TryGetValue(Model.ConsumableId, out votes);

            // The vote count is the number of entries in this consumable's wish list, or 0 when it
            // has none.
            var newAmount = votes?.Count ?? 0;
            UpdateVoteValue(newAmount);
        }

        void UpdateVoteValue(int newAmount)
        {
            // Does nothing until the vote widget has loaded; the load callback calls this again
            // with a fresh count.
            if (_voteWidget)
            {
                var hasVoted = InventorySystem.HasVoted(Model.ConsumableId);
                // The first argument is true when the player has voted, or when there are votes
                // and the player's rank may purchase from the catalog.
                _voteWidget.UpdateVoteValue(hasVoted || (newAmount > 0 && AllianceSystem.AllianceRightsRankHandler.CanPurchaseFromCatalog()), newAmount);
                ShowVoteHighlight(hasVoted);
                // From here on, Amount holds the vote count rather than stock.
                Amount = newAmount;
            }
        }

        private void ShowVoteHighlight(bool show)
        {
            // SetActive is called only when the state actually changes.
            if (VoteHighlight.gameObject.activeSelf != show)
            {
                VoteHighlight.gameObject.SetActive(show);
            }
        }

        void SetAllianceVote()
        {
            if (IsAllianceCatalog)
            {
                if (_startedLoadingAsset) 
                    return;
                
                _startedLoadingAsset = true;
                AllianceVoteContainer.gameObject.SetActive(true);
                var voteAmount = InventorySystem.GetWishedAmountForConsumable(Model.ConsumableId);
                // A widget that is already loaded is only refreshed, and the flag is cleared at
                // once.
                if (_voteWidget != null)
                {
                    UpdateVoteValue(voteAmount);
                    _startedLoadingAsset = false;
                    return;
                }
                // The widget is created inside the container with the current vote count as its
                // text; the callback reads the count again because it may have changed during the
                // load.
                AssetProvider.GetWidget(_allianceVote.AssetName, new StringParameters(voteAmount.ToString()),
                        AllianceVoteContainer)
                    .Then(widget =>
                    {
                        _voteWidget = ((ConsumableAllianceVote) widget);
                        var amount = InventorySystem.GetWishedAmountForConsumable(Model.ConsumableId);
                        UpdateVoteValue(amount);
                        
                        _startedLoadingAsset = false;
                    });
            }
            else
            {
                // Hides the container for other stores; the vote widget itself stays until
                // Dispose.
                if (AllianceVoteContainer.gameObject.activeSelf)
                {
                    AllianceVoteContainer.gameObject.SetActive(false);
                    _startedLoadingAsset = false;
                }
            }
        }
    }
}
