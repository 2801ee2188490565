/*
 * Shows basic and premium probe icons, each with its count formatted as a localized number. The
 * counts are written into the label parameters before the four slots are spawned together, and
 * each StatsUpdatedEvent rewrites the spawned labels with fresh counts from the prospecting
 * system.
 */
using ElroRia.Millenium.Prospecting;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Consumables.Widgets.UseScreens
{
    public sealed class ConsumableUseProbesBar : Widget<WidgetParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent NormalProbe;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent NormalProbeQuantity;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent PremiumProbe;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent PremiumProbeQuantity;

        private ProspectingSystem _prospectingSystem;
        private LocalizationSystem _localizationSystem;

        protected override IPromise InitializeData()
        {
            _prospectingSystem = Systems.Get<ProspectingSystem>();
            _localizationSystem = Systems.Get<LocalizationSystem>();

            // The counts are set on the parameters before spawning, so the labels show them from
            // first display.
            NormalProbeQuantity.Parameters.Text =
                _localizationSystem.Number(_prospectingSystem.BasicProbesAmmount);

            PremiumProbeQuantity.Parameters.Text =
                _localizationSystem.Number(_prospectingSystem.PremiumProbesAmmount);

            // The returned promise resolves once all four spawns have completed.
            return Promise.All(
                SpawnContentInLayout(NormalProbe, NormalProbe.Parameters),
                SpawnContentInLayout(NormalProbeQuantity, NormalProbeQuantity.Parameters),
                SpawnContentInLayout(PremiumProbe, PremiumProbe.Parameters),
                SpawnContentInLayout(PremiumProbeQuantity, PremiumProbeQuantity.Parameters)
            );
        }

        protected override void AddListeners()
        {
            // Registered through this.Listeners(), so RemoveListeners can drop it with RemoveAll
            // without naming the handler.
            this.Listeners().Add<StatsUpdatedEvent>(OnStatsUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
        }

        /// <summary>
        /// Once spawned, the labels are updated through the live LabelWidget and not through their
        /// parameters; both counts are refreshed on any stats update, whatever stat changed.
        /// </summary>
        private void OnStatsUpdatedEvent(StatsUpdatedEvent statsUpdatedEvent)
        {
            NormalProbeQuantity.As<LabelWidget>().SetText(
                _localizationSystem.Number(_prospectingSystem.BasicProbesAmmount));

            PremiumProbeQuantity.As<LabelWidget>().SetText(
                _localizationSystem.Number(_prospectingSystem.PremiumProbesAmmount));
        }
    }
}
