/*
 * Parameters for a skill tree line: the requirement line it shows and the world positions of its
 * segments.
 */
namespace ElroRia.Millenium.SkillTree
{
    using System.Collections.Generic;
    using ElroRia.Millenium.UnlockTree.Data;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;

    public class SkillTreeLineParameters : WidgetParameters
    {
        public UnlockTreeRequirementLine RequirementLine;
        public List<Vector3> LineSegmentWorldPositions;
    }
}
