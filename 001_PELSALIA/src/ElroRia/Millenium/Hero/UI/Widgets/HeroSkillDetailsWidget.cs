/*
 * Shows a dialog describing one hero skill characteristic: its icon, title, description, current
 * and next rank effects, and a purchase button. SetUpParameters looks up the characteristic, the
 * player's owned level and the following level through the hero system, and writes the results
 * into the slot parameters. InitializeData spawns the slots from those parameters. OnDataChanged
 * reruns the setup and pushes the new values into the spawned widgets. ShowWidget activates the
 * object and swaps in a new characteristic id, and HideWidget deactivates it. Purchasing only
 * sends an upgrade event rather than changing hero state here.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.SkillTree;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Commons.Metadata;
using ElroRia.Millenium.Hero.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Hero.UI.Widgets
{
    public class HeroSkillDetailsParameters : WidgetParameters
    {
        public int HeroSkillCharacteristicWodId;
    }

    public class HeroSkillDetailsWidget : Widget<HeroSkillDetailsParameters>
    {
        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent IconImage;
        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent IconBorderImage;
        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent PurchaseButton;
        [SerializeField, SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent CloseButton;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent DialogTitleLabel;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent SkillTitleLabel;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent SkillDescriptionLabel;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent CurrentRankLabel;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent NextRankLabel;
        [SerializeField] protected Affix AbilityCurrentAffix;  // Used when there is a skill level
        [SerializeField] protected Affix AbilityCurrentNoneAffix;  // Used when there is no skill level
        [SerializeField] protected Affix AbilityNextAffix;  // Used when there is a next-level to level
        [SerializeField] protected Affix AbilityNextMasteredAffix;  // Used when there is no next-level to level

        /// <summary>
        /// Section data passed to the hero system when it builds ability bonus strings.
        /// </summary>
        [SerializeField]
        private ScriptableString _section;
        /// <summary>
        /// Characteristic shown on first spawn; InitializeData writes its id into the model.
        /// </summary>
        [SerializeField]
        private WodIdAsset _defaultHeroSkillCharacteristic;
        
        private LocalizationSystem _localizationSystem;
        private HeroSystem _heroSystem;
        private StatFormattingHelper _formattingHelper;
        /// <summary>
        /// These are derived in SetUpParameters from the model id. They keep their previous values
        /// when the characteristic lookup returns null.
        /// </summary>
        private HeroSkillCharacteristicWod _baseSkillCharWod;
        private HeroSkillLevelWod _currentLevelWod;
        private HeroSkillLevelWod _nextLevelWod;
        private List<HeroSkillLevelWod> _levelList;
       

        protected override IPromise InitializeData()
        {
            _heroSystem = Systems.Get<HeroSystem>();
            _localizationSystem = Systems.Get<LocalizationSystem>();
            _formattingHelper = Systems.Get<MillenniumStatsSystem>().StatFormattingHelper;

            // The sliced type lets the border image scale without stretching its corners.
            IconBorderImage.Parameters.ImageType = Image.Type.Sliced;

            // Any id given in the initial parameters is replaced, so the first display always
            // shows the default characteristic until ShowWidget passes another.
            Model.HeroSkillCharacteristicWodId = _defaultHeroSkillCharacteristic.Id;

            CloseButton.Parameters.Action = HideWidget;
            PurchaseButton.Parameters.Action = OnPurchaseSkillClick;
            // Parameters are filled before spawning because each slot spawns with its Parameters
            // object.
            SetUpParameters();

            return Promise.All(
                SpawnContentInLayout(IconImage, IconImage.Parameters),
                SpawnContentInLayout(IconBorderImage, IconBorderImage.Parameters),
                SpawnContentInLayout(PurchaseButton, PurchaseButton.Parameters),
                SpawnContentInLayout(CloseButton, CloseButton.Parameters),
                SpawnContentInLayout(DialogTitleLabel, DialogTitleLabel.Parameters),
                SpawnContentInLayout(SkillTitleLabel, SkillTitleLabel.Parameters),
                SpawnContentInLayout(SkillDescriptionLabel, SkillDescriptionLabel.Parameters),
                SpawnContentInLayout(CurrentRankLabel, CurrentRankLabel.Parameters),
                SpawnContentInLayout(NextRankLabel, NextRankLabel.Parameters)
            ).Then(PostInit);
        }

        /// <summary>
        /// Runs only after every slot has spawned, since it calls into the label instances.
        /// </summary>
        private void PostInit()
        {
            CurrentRankLabel.As<LabelWidget>().SetRichText(true);
            NextRankLabel.As<LabelWidget>().SetRichText(true);
        }

        public void ShowWidget(int newSkillWod)
        {
            gameObject.SetActive(true);

            var newParams = new HeroSkillDetailsParameters
            {
                HeroSkillCharacteristicWodId = newSkillWod
            };

            // Only the characteristic id is set; every other value is rebuilt from the hero
            // system.
            this.UpdateData(newParams);
        }

        public void HideWidget()
        {
            gameObject.SetActive(false);
        }

        protected override IPromise OnDataChanged()
        {
            SetUpParameters();

            // Interactable is recomputed here from the fresh Enabled value, which undoes the
            // disable done on a purchase click.
            PurchaseButton.As<DefaultButtonWidget>().Interactable = PurchaseButton.Parameters.Enabled;

            // If the characteristic lookup failed, SpriteId is still the placeholder name set in
            // SetUpParameters.
            IconImage.As<ImageWidget>().SetSprite(IconImage.Parameters.SpriteId);

            SetLabelWidgetTextToParams(DialogTitleLabel);
            SetLabelWidgetTextToParams(SkillTitleLabel);
            SetLabelWidgetTextToParams(SkillDescriptionLabel);

            SetLabelWidgetTextToParams(CurrentRankLabel);
            SetLabelWidgetTextToParams(NextRankLabel);

            return Promise.Resolved();
        }

        protected void SetLabelWidgetTextToParams(LabelSlotContent widgetSlot)
        {
            widgetSlot.As<LabelWidget>().SetText(widgetSlot.Parameters.Text);
        }

        protected void SetUpParameters()
        {
            // A null result leaves the icon placeholder in place and skips every other update, so
            // the labels keep their previous text.
            _baseSkillCharWod = _heroSystem.GetSkillCharacteristicWodById(Model.HeroSkillCharacteristicWodId);

            IconImage.Parameters.SpriteId = @"Unknown";

            if (_baseSkillCharWod != null)
            {
                _currentLevelWod = _heroSystem.GetPlayerOwnedSkillLevelWodByBaseSkillId(Model.HeroSkillCharacteristicWodId);
                // With an owned level, the next level comes from its NextHeroSkillLevelWodId.
                // Without one, the first entry of the level list is next, so that list must not be
                // empty. A null next level selects the mastered affix below.
                _nextLevelWod = _currentLevelWod != null
                    ? _heroSystem.GetSkillLevelWodById(_currentLevelWod.NextHeroSkillLevelWodId)
                    : _heroSystem.GetHeroSkillLevelListFromBaseId(Model.HeroSkillCharacteristicWodId)[0];

                _levelList = _heroSystem.GetHeroSkillLevelListFromBaseId(Model.HeroSkillCharacteristicWodId);
                
                // IndexOf gives -1 when no level is owned, so the rank becomes 0. For example,
                // with three levels and the second owned, the rank is 2 and hasNextLevel is true;
                // with the third owned, the rank is 3 and hasNextLevel is false.
                var currentSkillLevel = _levelList.IndexOf(_currentLevelWod) + 1;
                var maxSkillLevel = _levelList.Count;
                var lineIsLit = _heroSystem.GetSkillLineState(Model.HeroSkillCharacteristicWodId) == SkillTreeLineState.LIT;
                var hasNextLevel = currentSkillLevel < maxSkillLevel;
                var hasAvailableSkillPoints = _heroSystem.AvailableSkillPoints > 0;
                // Purchase needs all three conditions: the skill line lit, a rank below max, and
                // at least one skill point.
                PurchaseButton.Parameters.Enabled = lineIsLit && hasNextLevel && hasAvailableSkillPoints;

                var affixes = Systems.Get<IAffixesHolder>().Affixes;
                IconImage.Parameters.SpriteId = affixes.Icon.Format(_baseSkillCharWod.Name);
                DialogTitleLabel.Parameters.Text = _localizationSystem.Text(affixes.Name.Format(_baseSkillCharWod.Name));

                // If there is no current skill-level, the name of the first ability associated to the next skill level would be the effect name
                var nextAbilityStatFormatter = GetTargetAbilityStatFormatter(_currentLevelWod ?? _nextLevelWod);
                // Falls back to the characteristic name when neither level yields a formatter.
                var abilityName = nextAbilityStatFormatter != null
                    ? nextAbilityStatFormatter.NameKey
                    : _baseSkillCharWod.Name;
                SkillTitleLabel.Parameters.Text = _localizationSystem.Text(affixes.Name.Format(abilityName));
                SkillDescriptionLabel.Parameters.Text = _localizationSystem.Text(affixes.Description.Format(_baseSkillCharWod.Name));

                // Both rank labels use the same formatter, taken from the current level or, if
                // none is owned, from the next one, so their stat names match.
                SetCurrentRankEffectsText(nextAbilityStatFormatter);
                SetNextRankEffectsText(nextAbilityStatFormatter);
            }
        }

        /// <summary>
        /// Returns null when the level is null, has no abilities, or none of its ability ids has a
        /// formatter. The loop condition stops at the first hit.
        /// </summary>
        private StatFormatter GetTargetAbilityStatFormatter(HeroSkillLevelWod heroSkillLevel)
        {
            // Gets the first stat formatter of ability in the given skill level
            StatFormatter statFormatter = null;
            if (heroSkillLevel != null)
            {
                for (var i = 0; i < heroSkillLevel.Abilities.Count && statFormatter == null; i++)
                {
                    statFormatter = _formattingHelper.GetStatFormatter(heroSkillLevel.Abilities[i].Id);
                }
            }
            return statFormatter;
        }

        protected void OnPurchaseSkillClick()
        {
            // Disabled at once so repeated clicks do not send more upgrade events before the data
            // is refreshed.
            PurchaseButton.As<DefaultButtonWidget>().Interactable = false;
            
            // The dialog only reports the characteristic id; the upgrade is left to whatever
            // handles this event.
            EventsManager.SendEvent(new HeroSkillUpgradeEvent().Set(Model.HeroSkillCharacteristicWodId));
        }

        protected void SetCurrentRankEffectsText(StatFormatter statFormatter)
        {
            // If there is no current skill-level, use AbilityCurrentNoneAffix
            var affix = _currentLevelWod != null
                ? AbilityCurrentAffix
                : AbilityCurrentNoneAffix;
            SetAbilityText(CurrentRankLabel, _currentLevelWod, affix, statFormatter);
        }

        protected void SetNextRankEffectsText(StatFormatter statFormatter)
        {
            // If there is no next-level, use AbilityNextMasteredAffix
            var affix = _nextLevelWod != null
                ? AbilityNextAffix
                : AbilityNextMasteredAffix;
            SetAbilityText(NextRankLabel, _nextLevelWod, affix, statFormatter);
        }

        protected void SetAbilityText(
            LabelSlotContent labelSlotContent, 
            ElroRia.Millenium.Commons.Metadata.HeroSkillLevelWod heroSkillLevel,
            Affix abilityAffix,
            StatFormatter statFormatter)
        {
            // If there is no stat formatter, format the affix with an empty stat name
            var statName = statFormatter != null ? statFormatter.LocalizationLabel.ToLowerInvariant() : string.Empty;
            var augmentedAffixString = abilityAffix.Format(statName);
            // With a level, the localized text also receives that level's ability bonuses string
            // as an argument. Without one, only the formatted affix key is localized.
            labelSlotContent.Parameters.Text = heroSkillLevel != null
                ? _localizationSystem.Text(augmentedAffixString, _heroSystem.GetSkillAbilityBonusesString(heroSkillLevel.Id, _section.Data))
                : _localizationSystem.Text(augmentedAffixString);
        }
    }
}
