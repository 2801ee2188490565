/*
 * Shows the player's hero as a possible commander for a march, with a portrait, name, status text
 * and a toggle. InitializeData fills the name and portrait parameters from HeroSystem and then
 * spawns the four slot contents together. OnInitialized and OnDataChanged then apply availability
 * colours, status text and toggle visibility to the spawned widgets. The toggle writes the hero id
 * into the shared MarchSetupModel and broadcasts MarchHeroChangedEvent. The hero counts as
 * available only when it is in base and the march is not one of the reinforce-style types.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium;
using ElroRia.Millenium.Hero;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class MarchCommanderEntry : ListEntry<MarchCommanderEntryParameters>
    {
        [SerializeField, SlotConstrain(typeof(ImageWidget))] protected ImageSlotContent Icon;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent TitleText;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent StatusText;
        [SerializeField, SlotConstrain(typeof(ToggleButtonWidget))] protected SlotContent Toggle;

        [SerializeField] private SlotContent _border;
        [SerializeField] private ColorReference _borderOn;
        [SerializeField] private ColorReference _borderOff;
        [SerializeField] private ColorReference _textOn;
        [SerializeField] private ColorReference _textOff;
        [SerializeField] private LocalizationKey _notInBase;
        [SerializeField] private LocalizationKey _cannotReinforceAlly;

        private HeroSystem _heroSystem;

        protected override void Awake()
        {
            // Cached before base.Awake runs; UpdateComponentsParameters, UpdateComponentsData and
            // OnToggle all read it.
            _heroSystem = Systems.Get<HeroSystem>();
            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            // Parameters are filled first so that each slot spawns already showing the hero's name
            // and portrait.
            UpdateComponentsParameters();

            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(Icon, Icon.Parameters),
                SpawnContentInLayout(TitleText, TitleText.Parameters),
                SpawnContentInLayout(StatusText, StatusText.Parameters),
                SpawnContentInLayout(Toggle, new ToggleButtonWidgetParameters()
                {
                    Action = OnToggle
                }));
        }

        public override void OnInitialized()
        {
            // Runs after spawning because it reaches the spawned widgets through As<> and the
            // layout slots.
            UpdateComponentsData();
            base.OnInitialized();
        }

        public override void Dispose()
        {
            base.Dispose();
            Model = null;
        }

        protected override IPromise OnDataChanged()
        {
            UpdateComponentsParameters();
            UpdateComponentsData();
            return base.OnDataChanged();
        }

        private void OnToggle(bool value)
        {
            // Switching on stores the hero's id and switching off stores 0, which
            // MarchSetupDeliveryHeader reads as no commander when it picks the capacity value.
            Model.MarchSetupModel.HeroId = value ? _heroSystem.HeroId : 0;
            EventsManager.SendEvent<MarchHeroChangedEvent>(new MarchHeroChangedEvent().Set(Model.MarchSetupModel.HeroId));
        }

        private void UpdateComponentsParameters()
        {
            TitleText.Parameters.Text = _heroSystem.Name;
            Icon.Parameters.SpriteId = _heroSystem.GetHeroPortrait(_heroSystem.VisualWodId);
        }

        private void UpdateComponentsData()
        {
            // Reinforce, Restore and LiberationReinforce marches all block the hero from being
            // chosen.
            var isReinforcingHero = Model.MarchSetupModel.MarchType == MarchType.Reinforce ||
                                    Model.MarchSetupModel.MarchType == MarchType.Restore || 
                                    Model.MarchSetupModel.MarchType == MarchType.LiberationReinforce;
            // For example, a hero in base on a Restore march is unavailable, so the border and
            // text use the off colours and the status reads _cannotReinforceAlly.
            var isHeroAvailable = _heroSystem.HeroStatus == HeroStatus.InBase && !isReinforcingHero;
            Icon.As<ImageWidget>().UpdateData(Icon.Parameters);
            _layoutInstance.GetSlot(_border).GetComponent<ImageMoonshots>().ColorReference = isHeroAvailable ? _borderOn : _borderOff;
            
            var textColor = isHeroAvailable ? _textOn.Value : _textOff.Value;
            
            TitleText.As<LabelWidget>().UpdateData(TitleText.Parameters);
            TitleText.As<LabelWidget>().SetColor(textColor);
            StatusText.As<LabelWidget>().SetColor(textColor);
            // When the hero is both on a march and the march is reinforce-style, the on-march text
            // takes precedence.
            if (_heroSystem.HeroStatus == HeroStatus.InMarch)
            {
                StatusText.As<LabelWidget>().SetText(_notInBase);
            }
            else if (isReinforcingHero)
            {
                StatusText.As<LabelWidget>().SetText(_cannotReinforceAlly);
            }
            // The status slot appears only when the hero is unavailable, and the toggle is hidden
            // in that case so the hero cannot be selected.
            _layoutInstance.GetSlot(StatusText).gameObject.SetActive(!isHeroAvailable);
            Toggle.As<ToggleButtonWidget>().Visible = isHeroAvailable;
        }
    }
}
