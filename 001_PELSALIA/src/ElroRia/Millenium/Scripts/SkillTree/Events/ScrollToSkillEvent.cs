/*
 * Event carrying the skill characteristic id to scroll to; Set stores the id and returns the
 * event, so it can be filled and raised in one expression.
 */
namespace ElroRia.Millenium.Scripts.SkillTree.Events
{
    using ElroRia.Moonshots.Shared;

    public class ScrollToSkillEvent : GameEvent
    {
        public int SkillCharacteristicWodId { get; private set; }

        public ScrollToSkillEvent Set(int skillCharacteristicWodId)
        {
            this.SkillCharacteristicWodId = skillCharacteristicWodId;
            return this;
        }
    }
}
