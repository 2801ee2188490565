/*
 * Shows a list entry made of a description label, a background image and an icon loaded per item.
 * InitializeData spawns all three in parallel, and ApplyParameters refreshes the label text and
 * requests the icon again. The icon comes asynchronously from the handler WodIdInfoProvider
 * returns for the model's WodId, and a request counter lets only the newest request place its
 * prefab.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium.WodIdInfo;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters;

namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits
{
    /// <summary>
    /// Costs and benefits base entry
    /// </summary>
    public class CostsAndBenefitsBaseEntry<T> : ListEntry<T> where T : CostsAndBenefitsBaseEntryParameters, new()
    {
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent DescriptionLabel;
        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent DefaultBackground;
        [SerializeField]
        protected SlotContent IconWidget;
        /// <summary>
        /// Incremented on every icon request; a prefab callback whose captured id differs from it
        /// belongs to a superseded request. Example: requests 1 and 2 are in flight and request 1
        /// resolves last, so it sees 1 != 2 and spawns nothing.
        /// </summary>
        private int iconRequestId;

        /// <summary>
        /// Widget positioning + spawning logic. Must be called before UpdateData()
        /// </summary>
        protected override IPromise InitializeData()
        {
            DescriptionLabel.Parameters.Text = Model.Description;
            return Promise.All(base.InitializeData(),
                SpawnContentInLayout(DescriptionLabel, DescriptionLabel.Parameters),
                SpawnOrUpdateIcon(),
                SpawnContentInLayout(DefaultBackground, DefaultBackground.Parameters));
        }

        /// <summary>
        /// Spawns the icon widget
        /// </summary>
        protected IPromise SpawnOrUpdateIcon()
        {
            // Any icon already spawned is disposed first, so an entry never shows two icons; when
            // the WodId has no handler, the entry stays without one.
            if (IconWidget.As<Widget>() != null)
                IconWidget.Dispose();
            int requestId = ++iconRequestId;
            var wodIdInfoProvider = Systems.Get<WodIdInfoProvider>();
            IItemWodHandler handler = wodIdInfoProvider.GetHandler(Model.WodId);
            if (handler != null)
            {
                // Icon parameters are computed now, before the prefab loads, and the callback
                // captures them.
                object widgetParams = handler.GetIconWidgetParameters(Model.WodId, null);
                return handler.GetIconWidget()
                .Then(widgetPrefab =>
                {
                    // Only the most recent request spawns its icon.
                    if (requestId != iconRequestId)
                        return;
                    IconWidget.Content = widgetPrefab;
                    SpawnContentInLayout(IconWidget, widgetParams);
                });
            }
            return Promise.Resolved();
        }

        /// <summary>
        /// Setup physical widget part IF not alreay initialized
        /// </summary>
        public override void OnInitialized()
        {
            base.OnInitialized();
            ApplyParameters(Model);
        }

        /// <summary>
        /// Updates view with given data
        /// </summary>
        public override void ApplyParameters(T parameters)
        {
            base.ApplyParameters(parameters);
            DescriptionLabel.Parameters.Text = Model.Description;
            DescriptionLabel.As<LabelWidget>().UpdateData(DescriptionLabel.Parameters);
            SpawnOrUpdateIcon();
        }
    }
}
