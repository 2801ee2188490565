/*
 * Builds the report shown after a millennium delivery: the delivered amount, a bonus taken from
 * the event helper's hand-in conversion, and a list of one-time rewards built from the stat list.
 * InitializeData fills the three slots and spawns them together with the base initialization, and
 * once that is done the reward list gets its spacing.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.Localization;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [DialogWidgetRootPath("Dialogs/MtfDeliveryReportDialog")]
    public class MtfDeliveryReportDialog : DialogWidget<MtfDeliveryReportDialogParameters>
    {
        [SerializeField] private LocalizationKey _bonusFormat;

        [SerializeField] [SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent MillenniumText;
        [SerializeField] [SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent BonusText;
        [SerializeField] [SlotConstrain(typeof(EntryList))] protected EntryListSlotContent Rewards;
        /// <summary>
        /// Spacing passed to the rewards EntryList once the dialog is initialized.
        /// </summary>
        [SerializeField] private int _spacing = 10;

        private MillenniumLocalizationSystem _localizationSystem;
        private MtfEventHelper _helper;

        protected override void Awake()
        {
            _helper = Systems.Get<ScheduledEventsSystem>().MtfHelper;
            _localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            double bonus = _helper.GetHandInPointConversion(Model.MillenniumDelivered);
            MillenniumText.Parameters.LocalizedText = DoubleExtensions.ToQuantityStringFull(Model.MillenniumDelivered);
            // Shows the conversion minus one; for example, a conversion of 1.25 for the delivered
            // amount is shown as 0.25 through the bonus format key.
            BonusText.Parameters.LocalizedText = _localizationSystem.FormattedNumber(bonus - 1.0d, _bonusFormat.Key);
            Rewards.Parameters.EntriesParameters = Systems.Get<OneTimeRewardSystem>().GetOneTimeRewardEntryParameters(Model.StatList);

            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(MillenniumText, MillenniumText.Parameters),
                SpawnContentInLayout(BonusText, BonusText.Parameters),
                SpawnContentInLayout(Rewards, Rewards.Parameters)
            );
        }

        public override void OnInitialized()
        {
            Rewards.As<EntryList>().SetSpacing(_spacing);
            base.OnInitialized();
        }
    }

    [BindParameters(typeof(MtfDeliveryReportDialog))]
    public class MtfDeliveryReportDialogParameters : DialogParameters
    {
        public List<Stat> StatList { get; set; }
        /// <summary>
        /// Delivered amount, used both for the displayed quantity and for the bonus lookup.
        /// </summary>
        public long MillenniumDelivered;
    }
}
