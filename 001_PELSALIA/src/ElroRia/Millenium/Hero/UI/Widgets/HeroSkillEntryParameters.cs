/*
 * Parameters for one skill entry: icon sprite id, local position and skill id.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Hero.UI.Widgets
{
    public class HeroSkillEntryParameters : WidgetParameters
    {
        public string SkillIconSpriteId;

        public Vector3 LocalPosition;

        public int SkillId;
    }
}
