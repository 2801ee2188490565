/*
 * Shows one unit type as a row in the march setup list: its icon, name, tier and class line, how
 * many units remain after the chosen amount, and a quantity slider. Model data is written into
 * each slot's parameters, spawned when the entry initializes and pushed into the widgets on every
 * data change. Moving the slider caps the choice at the march's free slots, stores it on the model
 * and broadcasts the new quantity. Initialization, data changes and march-setup-updated events
 * re-check whether an assigned hero boosts this unit's stats, and swap the badge, border and
 * separator images to match.
 */
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    public class MarchUnitEntry : ListEntry<MarchUnitEntryParameters>
    {
        [SerializeField, SlotConstrain(typeof(ImageWidget))] protected ImageSlotContent Icon;
        [SerializeField, SlotConstrain(typeof(ImageWidget))] protected ImageSlotContent IconBorder;
        [SerializeField, SlotConstrain(typeof(ImageWidget))] protected ImageSlotContent IconSeparator;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent AmountText;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent TitleText;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent DescriptionText;
        [SerializeField, SlotConstrain(typeof(SliderWithInputField))] protected SliderSlotContent QuantitySlider;
        [SerializeField, SlotConstrain(typeof(BadgeWidget))] protected BadgeWidgetSlotContent Badge;

        /// <summary>
        /// Border and separator images that UpdateHeroBoost applies: the hero pair while a boost is
        /// shown, the default pair once it clears.
        /// </summary>
        [SerializeField] protected ImageParameters _defaultBorder = null;
        [SerializeField] protected ImageParameters _defaultSeparator = null;
        [SerializeField] protected ImageParameters _heroBorder = null;
        [SerializeField] protected ImageParameters _heroSeparator = null;
        [SerializeField] private LocalizationKey _tierNameFormatLocKey;

        private MarchSystem _marchSystem;
        private LocalizationSystem _localizationSystem;
        /// <summary>
        /// Boost state last applied to the badge and borders; UpdateHeroBoost does work only when a
        /// freshly computed state differs from it.
        /// </summary>
        private bool _hasHeroBoost;


        protected override void Awake()
        {
            _marchSystem = Systems.Get<MarchSystem>();
            _localizationSystem = Systems.Get<LocalizationSystem>();
            base.Awake();
        }


        protected override IPromise InitializeData()
        {
            // Reset so that the first UpdateHeroBoost after initialization compares against "no
            // boost"; the badge is not spawned here but on demand.
            _hasHeroBoost = false;
            UpdateComponentsParameters();

            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(Icon, Icon.Parameters),
                SpawnContentInLayout(IconBorder, IconBorder.Parameters),
                SpawnContentInLayout(IconSeparator, IconSeparator.Parameters),
                SpawnContentInLayout(AmountText, AmountText.Parameters),
                SpawnContentInLayout(TitleText, TitleText.Parameters),
                SpawnContentInLayout(DescriptionText, DescriptionText.Parameters),
                SpawnContentInLayout(QuantitySlider, QuantitySlider.Parameters)
            );
        }


        public override void OnInitialized()
        {
            base.OnInitialized();
            UpdateHeroBoost();
        }


        protected override void AddListeners()
        {
            this.Listeners()
                .Add<MarchSetupUpdatedEvent>(OnMarchSetupUpdatedEvent);
        }


        protected override void RemoveListeners()
        {
            // Clears every listener on this entry, not only the one registered in AddListeners.
            this.Listeners().RemoveAll();
        }


        private void OnMarchSetupUpdatedEvent(MarchSetupUpdatedEvent eventData)
        {
            UpdateHeroBoost();
        }


        public override void Dispose()
        {
            Model = null;

            base.Dispose();
        }


        protected void OnQuantitySliderValueChanged(float newValue)
        {
            // Caps the choice at this entry's current count plus the free slots. Example: 5 slots
            // left, 10 currently chosen, slider moved to 16 gives 5 - 16 + 10 = -1, so the value
            // becomes 15 and the slider is set back to 15.
            if(Model.MarchSetupModel.UnitSlotsLeft - newValue + Model.CurrentUnitCount <= 0)
            {
                newValue = Model.CurrentUnitCount + Model.MarchSetupModel.UnitSlotsLeft;
                QuantitySlider.As<SliderWithInputField>().CurrentValue = newValue;
            }
            
            // The value is floored, so the count, the remaining amount below and the sent quantity
            // all use the same whole number.
            newValue = Mathf.Floor(newValue);
            Model.CurrentUnitCount = Mathf.FloorToInt(newValue);

            // Remaining count is owned minus chosen, e.g. 40 owned with 15 chosen shows 25.
            AmountText.As<LabelWidget>().SetTextRaw(
                Systems.Get<LocalizationSystem>().Number(Systems.Get<UnitsSystem>().GetOwnedCount(Model.WodId) - newValue));
                
            // The quantity is sent as the floored whole number, keyed by the unit's WodId.
            EventsManager.SendEvent(new MarchUnitQuantityChangedEvent ()
                .Set(new Quantity ()
                {
                    WodId = Model.WodId,
                    Amount = (long) newValue }));
        }


        protected override IPromise OnDataChanged()
        {
            UpdateComponentsParameters();
            UpdateComponentsData();

            return base.OnDataChanged();
        }


        private void UpdateComponentsParameters()
        {
            TitleText.Parameters.Text = Systems.Get<UnitsSystem>().GetName(Model.WodId);

            // The tier affix is formatted with the tier number and localized, then combined with
            // the localized unit class through the tier-name format key.
            DescriptionText.Parameters.Text = _tierNameFormatLocKey.Text(
                _localizationSystem.Text(
                    Systems.Get<IAffixesHolder>().Affixes.CombatAssetTierName.Format(Model.UnitTier)
                ),
                _localizationSystem.Text(Model.UnitClass));

            Icon.Parameters.SpriteId = Model.UnitIconSpriteId;
            IconBorder.Parameters.ImageType = Image.Type.Sliced;
            IconSeparator.Parameters.ImageType = Image.Type.Sliced;

            // The change handler is reassigned on every parameter update, so a data refresh keeps
            // the slider wired to this entry.
            QuantitySlider.Parameters.MaxValue = Model.MaxUnitCount;
            QuantitySlider.Parameters.CurrentValue = Model.CurrentUnitCount;
            QuantitySlider.Parameters.ValueChangedAction = OnQuantitySliderValueChanged;
            
            // The initial remaining count uses the slider's starting value, so it matches what
            // OnQuantitySliderValueChanged shows later.
            AmountText.Parameters.Text = 
                Systems.Get<LocalizationSystem>().Number(
                    Systems.Get<UnitsSystem>().GetOwnedCount(Model.WodId) - QuantitySlider.Parameters.CurrentValue);
        }


        private void UpdateComponentsData()
        {
            // Badge, border and separator are not refreshed here; UpdateHeroBoost at the end
            // handles them.
            TitleText
                .As<LabelWidget>()
                .UpdateData(TitleText.Parameters);
            AmountText
                .As<LabelWidget>()
                .UpdateData(AmountText.Parameters);
            DescriptionText
                .As<LabelWidget>()
                .UpdateData(DescriptionText.Parameters);
            Icon
                .As<ImageWidget>()
                .UpdateData(Icon.Parameters);
            QuantitySlider
                .As<SliderWithInputField>()
                .UpdateData(QuantitySlider.Parameters);

            UpdateHeroBoost();
        }


        private void UpdateHeroBoost()
        {
            // A boost applies only when the march has a hero (HeroId not 0) and at least one unit
            // of this type is chosen.
            var hasHeroBoost = Model.MarchSetupModel.HeroId != 0 && Model.CurrentUnitCount > 0;

            if (hasHeroBoost != _hasHeroBoost)
            {
                var deploymentData = _marchSystem.MarchSetupHelper.GetDeploymentData(Model.WodId);

                if(deploymentData != null)
                {
                    // Only stats whose value with the hero differs from the value without it
                    // count; if none differ, nothing changes.
                    if (deploymentData.StatData.Exists(statData => !((double) statData.ValueWithHero).Approximately(statData.ValueWithoutHero)))
                    {
                        // The cached state is updated only inside this branch, so when no stat
                        // differs the check runs again on the next call.
                        _hasHeroBoost = hasHeroBoost;

                        var badgeWidget = Badge.As<BadgeWidget>();
                        // The badge is spawned the first time it is needed; later changes only
                        // toggle its visibility.
                        if(badgeWidget == null)
                            SpawnContentInLayout(Badge, Badge.Parameters);
                        else
                            badgeWidget.Visible = hasHeroBoost;

                        IconBorder.As<ImageWidget>().UpdateData(hasHeroBoost ? _heroBorder : _defaultBorder);
                        IconSeparator.As<ImageWidget>().UpdateData(hasHeroBoost ? _heroSeparator : _defaultSeparator);
                    }
                }
            }
        }
    }
}
