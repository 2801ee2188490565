/*
 * Draws a skill tree line whose state comes from the hero system, looked up by the line's unlock
 * leaf id. InitializeData caches the hero system, and each HeroUpdatedEvent recomputes the state
 * and passes it to RefreshLineState. The listener is added in AddListeners and removed in
 * RemoveListeners, so updates arrive only while listeners are active.
 */
namespace Assets.ElroRia.Millenium.Scripts.SkillTree
{
    using global::ElroRia.Millenium.Hero;
    using global::ElroRia.Millenium.Hero.Events;
    using global::ElroRia.Millenium.SkillTree;
    using global::ElroRia.Moonshots.Shared;
    using Object = UnityEngine.Object;

    public class HeroSkillTreeLineWidget : SkillTreeLineWidget
    {
        private HeroSystem _heroSystem;

        protected override IPromise InitializeData()
        {
            this._heroSystem = Systems.Get<HeroSystem>();
            return base.InitializeData();
        }

        protected override SkillTreeLineState GetLineState()
        {
            return Systems.Get<HeroSystem>().GetSkillLineState(this._line.UnlockLeafId);
        }

        private void OnHeroUpdatedEvent(HeroUpdatedEvent eventData)
        {
            // Unlike GetLineState, this lookup also passes the line id, and it uses the system
            // cached in InitializeData.
            this.RefreshLineState(this._heroSystem.GetSkillLineState(this._line.UnlockLeafId, this._line.LineId));
        }

        protected override void AddListeners()
        {
            EventsManager.AddListener<HeroUpdatedEvent>(this.OnHeroUpdatedEvent);
            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            EventsManager.RemoveListener<HeroUpdatedEvent>(this.OnHeroUpdatedEvent);
            base.RemoveListeners();
        }
    }
}
