/*
 * Carries the position, id and tree type that SkillTreeRow passes to each skill widget it spawns.
 */
using ElroRia.Millenium.UnlockTree.Data;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.SkillTree
{
    public class SkillTreeSkillParameters : WidgetParameters
    {
        public Vector3 LocalPosition;
        public int SkillId;
        public UnlockTreeStructureType TreeType;
    }
}
