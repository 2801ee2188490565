/*
 * Adapts the generic skill-tree entry widget to hero skills. Level counts, name, icon and lock
 * state come from the hero system, looked up by the entry's skill id. Each entry refreshes on hero
 * updates and marks itself selected when a selection event carries its id. Pressing an entry
 * broadcasts that event, so only entries with the matching id end up highlighted.
 */
using System.Collections.Generic;
using System.Linq;
using PELSALIA.Millennium;
using ElroRia.Millenium.Commons.Metadata;
using ElroRia.Millenium.Hero.Events;
using ElroRia.Millenium.SkillTree;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Hero.UI.Widgets
{
    public class HeroSkillEntryWidget : SkillTreeSkillWidget
    {
        private HeroSkillCharacteristicWod _charWod;
        private HeroSkillLevelWod _levelWod;
        private List<HeroSkillLevelWod> _levelList;
        private HeroSystem _heroSystem;
        
        protected override IPromise InitializeData()
        {
            _heroSystem = Systems.Get<HeroSystem>();
            // The characteristic is fetched once here, and the name and icon properties depend on
            // it.
            _charWod = _heroSystem.GetSkillCharacteristicWodById(Model.SkillId);

            return Promise.All(base.InitializeData());
        }

        public override void UpdateVisuals()
        {
            // The owned level and level list are refreshed before base.UpdateVisuals, so any level
            // property read during it reflects the current hero.
            _levelWod = _heroSystem.GetPlayerOwnedSkillLevelWodByBaseSkillId(Model.SkillId);
            _levelList = _heroSystem.GetHeroSkillLevelListFromBaseId(Model.SkillId);
            base.UpdateVisuals();
        }

        protected override int CurrentSkillLevel
        {
            get
            {
                // No owned level makes IndexOf return -1, giving a rank of 0. Owning the first of
                // four levels gives rank 1 of 4.
                return _levelList.IndexOf(_levelWod) + 1;
            }
        }
        
        protected override int MaxSkillLevel
        {
            get
            {
                return _levelList.Count;
            }
        }
        
        protected override string SkillNameId
        {
            get
            {
                return Systems.Get<IAffixesHolder>().Affixes.Name.Format(_charWod.Name);
            }
        }

        protected override string IconAssetName
        {
            get
            {
                return Systems.Get<IAffixesHolder>().Affixes.IconList.Format(_charWod.Name);
            }
        }

        protected override bool IsRequirementLocked
        {
            get
            {
                // Requirement locking is never used for hero skills; the line state is what locks
                // an entry.
                return false;
            }
        }

        protected override bool IsSkillLocked
        {
            get
            {
                // Any line state other than LIT counts as locked.
                return _heroSystem.GetSkillLineState(Model.SkillId) != SkillTreeLineState.LIT;
            }
        }

        protected override void AddListeners()
        {
            EventsManager.AddListener<HeroUpdatedEvent>(OnHeroUpdatedEvent);
            EventsManager.AddListener<HeroSkillSelectedEvent>(OnHeroSkillSelectedEvent);
            base.AddListeners();
        }
        
        protected override void RemoveListeners()
        {
            EventsManager.RemoveListener<HeroUpdatedEvent>(OnHeroUpdatedEvent);
            EventsManager.RemoveListener<HeroSkillSelectedEvent>(OnHeroSkillSelectedEvent);
            base.RemoveListeners();
        }
        
        protected void OnHeroUpdatedEvent(HeroUpdatedEvent eventData)
        {
            UpdateVisuals();
        }
        
        protected void OnHeroSkillSelectedEvent(HeroSkillSelectedEvent eventData)
        {
            // Every entry receives the event, so the matching one selects itself and all others
            // deselect.
            SetSelected(Model.SkillId == eventData.SelectedHeroCharacteristicId);
        }
        
        protected override void OnSkillPressed()
        {
            // The entry does not select itself directly; its own listener for this event does
            // that.
            EventsManager.SendEvent(new HeroSkillSelectedEvent().Set(Model.SkillId));
            if (ClickSound != null)
            {
                Systems.Get<DynamicAudioSystem>().Play(ClickSound);
            }
        }
    }
}
