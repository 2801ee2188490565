/*
 * Shows one reward row with a description, an amount and an icon. Each of these comes either from
 * custom model strings or from a handler looked up by the row's id. UpdateComponentsParameters
 * resolves the handler and label texts first, and UpdateIcon and the label updates then read them.
 * The same order is used on initialization and on every data change, so a reused row picks up new
 * values.
 */
using System;
using PELSALIA.Millennium.WodIdInfo;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class CustomOneTimeRewardEntry : ListEntry<CustomOneTimeRewardEntryParameters>
    {
        [UnityEngine.SerializeField]
        [SlotConstrain(typeof (LabelWidget))]
        protected LabelSlotContent DescriptionLabel;
        [UnityEngine.SerializeField]
        [SlotConstrain(typeof (LabelWidget))]
        protected LabelSlotContent AmountLabel;
        [UnityEngine.SerializeField]
        [SlotConstrain(typeof (ImageWidget))]
        protected SlotContent Icon;

        [UnityEngine.SerializeField]
        private Widget _customIconWidget;

        /// <summary>
        /// Null when the id is not positive; every use below checks for null or runs only after a
        /// non-null branch.
        /// </summary>
        private IItemWodHandler _handler;

        protected override IPromise InitializeData()
        {
            UpdateComponentsParameters();
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(DescriptionLabel, DescriptionLabel.Parameters),
                SpawnContentInLayout(AmountLabel, AmountLabel.Parameters));
        }

        public override void Dispose()
        {
            _handler = null;
            base.Dispose();
        }

        public override void OnInitialized()
        {
            // The amount slot is shown only for a positive amount: 0 hides it, 0.5 shows it.
            _layoutInstance.GetSlot(AmountLabel).gameObject.SetActive(Model.Amount > 0);
            UpdateIcon();
            base.OnInitialized();
        }

        private void UpdateComponentsParameters()
        {
            // Ids of 0 or below have no handler lookup.
            if (Model.WodId > 0)
            {
                _handler = Systems.Get<WodIdInfoProvider>().GetHandler(Model.WodId);
            }
            else
            {
                // Without a handler only custom values below can fill the labels, so the previous
                // row's texts are cleared first.
                _handler = null;
                DescriptionLabel.Parameters.Text = string.Empty;
                DescriptionLabel.Parameters.LocalizedText = AmountLabel.Parameters.LocalizedText = string.Empty;
            }

            // Custom text takes precedence over the handler. The custom description goes to
            // LocalizedText, while the handler name goes to Text.
            if (!string.IsNullOrEmpty(Model.CustomDescription))
            {
				DescriptionLabel.Parameters.LocalizedText = Model.CustomDescription;
            }
            else if( _handler != null )
            {
                DescriptionLabel.Parameters.Text = _handler.GetName(Model.WodId);
            }

            if (!string.IsNullOrEmpty(Model.CustomAmount))
            {
               AmountLabel.Parameters.LocalizedText = Model.CustomAmount;
            }
            else if( _handler != null )
            {
                AmountLabel.Parameters.LocalizedText = _handler.GetFormattedRewardAmount(Model.AmountLocalizedText);
            }
        }

        private void UpdateIcon()
        {
            // The previous icon is disposed first, so switching rows never leaves two icons. If
            // neither branch applies, the slot stays empty.
            Icon.Dispose();
            if (!string.IsNullOrEmpty(Model.CustomIcon))
            {
                Icon.Content = _customIconWidget;
                SpawnContentInLayout(Icon, new ImageParameters
                {
                    SpriteId = Model.CustomIcon,
                    PreserveAspect = true
                });
            }
            else if (_handler != null)
            {
                // The handler's icon widget arrives asynchronously; OnIconLoadSuccess spawns it
                // once it resolves.
                _handler.GetIconWidget()
                        .Then(OnIconLoadSuccess, OnIconLoadFail);
            }
        }

        private void OnIconLoadSuccess(Widget widget)
        {
            Icon.Content = widget;
            SpawnContentInLayout(Icon, _handler.GetIconWidgetParameters(Model.WodId, Model.OriginalData));
        }

        /// <summary>
        /// On failure nothing is spawned, so the icon slot stays empty.
        /// </summary>
        private void OnIconLoadFail(Exception exception)
        {
        }

        /// <summary>
        /// Both labels are always spawned in InitializeData, so they are updated without null
        /// checks.
        /// </summary>
        private void UpdateComponentsData()
        {
            DescriptionLabel.As<LabelWidget>().UpdateData(DescriptionLabel.Parameters);
            AmountLabel.As<LabelWidget>().UpdateData(AmountLabel.Parameters);
        }

        protected override IPromise OnDataChanged()
        {
            UpdateComponentsParameters();
            UpdateComponentsData();
            _layoutInstance.GetSlot(AmountLabel).gameObject.SetActive(Model.Amount > 0);
            UpdateIcon();
            return base.OnDataChanged();
        }
    }
}
