/*
 * Adds a reset button to the inherited skill tree widget. The button opens a skill-reset dialog
 * for a configured consumable id and is enabled only while HeroSystem reports spent hero points.
 * InitializeData caches the hero system and prepares the button parameters. It then runs the base
 * initialisation before loading the button asset, and the result is stored in _resetBtn.
 * AddListeners and RemoveListeners use the cached _heroSystem, so InitializeData has to run first.
 * Both update paths re-check _resetBtn for null because the button arrives asynchronously and is
 * cleared on Dispose.
 */
using System;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Moonshots.Shared;
using UnityEngine;

// ReSharper disable InconsistentNaming

namespace ElroRia.Millenium.Hero.UI.Widgets
{
    using Millenium.SkillTree;
    
    public class HeroSkillTreeWidget : SkillTreeWidget
    {
        [SerializeField] protected RectTransform SkillResetButtonContainer;
        /// <summary>
        /// Consumable id handed to the reset dialog; a value set in the inspector replaces this
        /// default.
        /// </summary>
        [SerializeField] private int _resetConsumableId = 320052;
        [SerializeField] private AssetReference SkillResetButtonAsset;
        [SerializeField] private DefaultButtonParameters ResetButtonParams;
        
        private DefaultButtonWidget _resetBtn;
        private HeroSystem _heroSystem;
        
        protected override IPromise InitializeData()
        {
            _heroSystem = Systems.Get<HeroSystem>();
            
            // The action and starting enabled state go into the parameters before the widget is
            // requested, so the button is created with them.
            ResetButtonParams.Action = OnResetBtnPress;
            ResetButtonParams.Enabled = _heroSystem.HasPlayerSpentHeroPoints();
            
            // Runs the base initialisation and then the button load, in that order.
            return Promise.Sequence(
                () => base.InitializeData(),
                GetResetButton);
        }
        
        private IPromise GetResetButton()
        {
            // The loaded widget is cast to DefaultButtonWidget, so an asset of another widget type
            // makes this throw.
            return AssetProvider.GetWidget(SkillResetButtonAsset.AssetName, ResetButtonParams, SkillResetButtonContainer)
                .Then(widget => _resetBtn = (DefaultButtonWidget)widget);
        }
        
        protected void OnResetBtnPress()
        {
            ConsumableHeroSkillResetHandler resetSkillsHandler = Systems.Get<ConsumablesSystem>().GetHandler<ConsumableHeroSkillResetHandler>();
            resetSkillsHandler.OpenHeroResetSkillsDialog(_resetConsumableId);
        }
        
        protected override void AddListeners()
        {
            base.AddListeners();
            
            // This subscription and the HeroSystemUpdated one below both recompute Interactable,
            // so the button follows either kind of change.
            this.Listeners().Add<Millenium.Hero.Events.HeroUpdatedEvent>(OnHeroUpdated);
            
            _heroSystem.HeroSystemUpdated += HeroSystemUpdated;
        }
        
        private void HeroSystemUpdated()
        {
            if (_resetBtn != null)
            {
                _resetBtn.Interactable = _heroSystem.HasPlayerSpentHeroPoints();
            }
        }
        
        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            
            // Undoes the Listeners().Add registration made in AddListeners.
            this.Listeners().RemoveAll();
            
            // Unsubscribes the same method group that AddListeners attached.
            _heroSystem.HeroSystemUpdated -= HeroSystemUpdated;
        }
        
        public override void Dispose()
        {
            base.Dispose();
            
            // The button goes back to the pool and the reference is dropped, so late update
            // callbacks find null and skip the button.
            if (_resetBtn != null)
            {
                _resetBtn.Dispose();
            }
            _resetBtn = null;
        }
        
        private void OnHeroUpdated(Millenium.Hero.Events.HeroUpdatedEvent heroUpdatedEvent)
        {
            if (_resetBtn != null)
            {
                _resetBtn.Interactable = _heroSystem.HasPlayerSpentHeroPoints();
            }
        }
    }
}
