/*
 * Header of the offer details dialog, showing a countdown for the shop offers, the hard-currency
 * amount and extra amount info. When the model asks for it, it also shows an entry naming the
 * current vault level, and the header grows from its normal preferred height to a taller one. The
 * timer refreshes once a second while listeners are attached, starting in AddListeners and
 * stopping in RemoveListeners.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    public class HCShopDetailsHeader : Widget<HcShopDetailsHeaderParameters>
    {
        private const float SECONDS_TO_UPDATE_TIMER = 1.0f;

        [SerializeField]
        protected LabelSlotContentBehaviour Timer = default;

        [SerializeField]
        protected LabelSlotContentBehaviour AmmountLabel = default;

        [SerializeField]
        protected LabelSlotContentBehaviour AmmountExtraLabel = default;

        [SerializeField]
        private LabelWithImageSlotContentBehaviour _vaultUnlockedEntry = default;

        [Header("VaultUnlocked")]
        [SerializeField] private int _normalPreferredHeight = 110;
        [SerializeField] private int _preferredHeightWhenVaultUpgraded = 225;

        private MillenniumPaymentsSystem _paymentsSystem = default;
        private UpdateHandler _updateHandler = default;

        private string _lastRemainingTime = default;
        private LayoutElement _layoutElement = default;

        protected override void Awake()
        {
            base.Awake();
            _paymentsSystem = Systems.Get<MillenniumPaymentsSystem>();
            _layoutElement = GetComponent<LayoutElement>();

            _updateHandler = this.CreateUpdateHandler(UpdateTimer, SECONDS_TO_UPDATE_TIMER);
        }

        protected override IPromise InitializeData()
        {
            // Height is reset first so a header initialized again without the vault entry does not
            // keep the taller size.
            _layoutElement.preferredHeight = _normalPreferredHeight;

            _vaultUnlockedEntry.AutoSpawn = Model.ShouldShowVaultUpgradedEntry;
            if (Model.ShouldShowVaultUpgradedEntry)
            {
                var params_ = _vaultUnlockedEntry.SlotParameters.LabelParameters;
                // The label text is built from its LocId with the current vault level as its
                // argument.
                params_.LocalizedText = params_.LocId.Text(Systems.Get<VaultSystem>().CurrentVaultLevel);
                _layoutElement.preferredHeight = _preferredHeightWhenVaultUpgraded;
            }

            // Uses GetRemainingOffersTime with no offer id, unlike the per-offer timer in
            // HCShopSale.
            Timer.LabelParameters.Text = _paymentsSystem.GetRemainingOffersTime();
            AmmountLabel.LabelParameters.Text = Model.HcAmount;
            AmmountExtraLabel.LabelParameters.Text = Model.AmountInfo;

            return Promise.Resolved();
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            _updateHandler.StartUpdate(0f);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            _updateHandler.StopUpdate();
        }

        private void UpdateTimer()
        {
            string remainingTime = _paymentsSystem.GetRemainingOffersTime();
            // Comparing with the last value means the label is written only when the text changes.
            if (_lastRemainingTime != remainingTime)
            {
                Timer.As<LabelWidget>().SetText(remainingTime);
            }
            _lastRemainingTime = remainingTime;
        }
    }
}
