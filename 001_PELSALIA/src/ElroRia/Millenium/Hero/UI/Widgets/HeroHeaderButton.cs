/*
 * Drives the hero header button, which shows the hero's level, experience progress and portrait,
 * and shows a skill-available animation while points are unspent. InitializeData caches the hero
 * system and fills every display. AddListeners subscribes to the hero system's update event, and
 * OnHeroSystemUpdated repeats the same refresh each time that event fires. InitializeData must run
 * before AddListeners, because the subscription goes through the cached _heroSystem.
 */
using System;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Hero.UI.Widgets
{
    public class HeroHeaderButton : ButtonWidgetBase<HeroHeaderButtonParameters>
    {
        [SerializeField]
        private TextMeshProUGUI LevelDisplay;

        [SerializeField]
        private Slider ExpSlider;

        [SerializeField]
        private ImageMoonshots HeroPortrait;

        [SerializeField]
        private GameObject HeroSkillAvailableAnimation;

        private HeroSystem _heroSystem;

        protected override IPromise InitializeData()
        {
            _heroSystem = Systems.Get<HeroSystem>();
            // Set at start from the current unspent points and kept in step by OnHeroSystemUpdated.
            HeroSkillAvailableAnimation.SetActive(_heroSystem.AvailableSkillPoints > 0);
            LevelDisplay.text = Systems.Get<LocalizationSystem>().Number(_heroSystem.DisplayLevel);
            ExpSlider.value = (float) _heroSystem.GetPercentToNextLevel();

            SetAction(Model.Action);

            // The portrait loads asynchronously, and the sprite is assigned when the promise
            // resolves. This method returns an already resolved promise without waiting for the
            // portrait.
            AssetProvider.GetSprite(_heroSystem.GetHeroPortrait(_heroSystem.VisualWodId))
                .Then(sprite => { HeroPortrait.sprite = sprite; });

            return Promise.Resolved();
        }

        protected override void AddListeners()
        {
            _heroSystem.HeroSystemUpdated += OnHeroSystemUpdated;
            
            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            // Unsubscribes the same handler, so the widget stops refreshing once its listeners are
            // removed.
            _heroSystem.HeroSystemUpdated -= OnHeroSystemUpdated;
            
            base.RemoveListeners();
        }

        private void OnHeroSystemUpdated()
        {
            LevelDisplay.text = Systems.Get<LocalizationSystem>().Number(_heroSystem.DisplayLevel);
            ExpSlider.value = (float) _heroSystem.GetPercentToNextLevel();
            
            AssetProvider.GetSprite(_heroSystem.GetHeroPortrait(_heroSystem.VisualWodId))
                .Then(sprite => { HeroPortrait.sprite = sprite; });
            
            HeroSkillAvailableAnimation.SetActive(_heroSystem.AvailableSkillPoints > 0);
        }
    }
}

namespace PELSALIA.Millennium
{
    public class HeroHeaderButtonParameters : WidgetParameters
    {
        /// <summary>
        /// Click callback handed to SetAction during InitializeData.
        /// </summary>
        public Action Action;
    }
}
