/*
 * Holds the lines and skill icons of one skill-tree row, which outside callers create on request
 * through DrawNewLine and SpawnSkillWidget. Each widget is fetched asynchronously and recorded
 * only when its promise resolves, so Dispose disposes just the widgets that have arrived by then.
 * Every line is parented to LitLinesLayerTransform and every skill to SkillsLayerTransform.
 */
namespace ElroRia.Millenium.SkillTree
{
    using System.Collections.Generic;
    using ElroRia.Millenium.UnlockTree.Data;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;

    public class SkillTreeRowParameters : WidgetParameters
    {
        public UnlockTreeStructureType TreeType;
    }

    public class SkillTreeRow : Widget<SkillTreeRowParameters>
    {
        [SerializeField] private Transform UnlitLinesLayerTransform;
        [SerializeField] private Transform LitLinesLayerTransform;
        [SerializeField] private Transform SkillsLayerTransform;

        [SerializeField] private AssetReference _skillTreeLinePrefab;
        [SerializeField] private AssetReference _skillTreeSkillPrefab;
        
        private List<Widget> _skillTreeLines = new List<Widget>();
        private List<Widget> _skills = new List<Widget>();

        /// <summary>
        /// Nothing to prepare; the row's content arrives through later DrawNewLine and
        /// SpawnSkillWidget calls.
        /// </summary>
        protected override IPromise InitializeData()
        {
            return Promise.Resolved();
        }

        public void DrawNewLine(List<Vector3> lineNodes, UnlockTreeRequirementLine line)
        {
            // The request is not awaited by the caller; the line only enters _skillTreeLines once
            // OnLineInitialized runs.
            AssetProvider.GetWidget(_skillTreeLinePrefab.AssetName, new SkillTreeLineParameters{LineSegmentWorldPositions = lineNodes, RequirementLine = line}, LitLinesLayerTransform).Then(OnLineInitialized);
        }
        
        private void OnLineInitialized(Widget line)
        {
            _skillTreeLines.Add(line);
        }

        public void SpawnSkillWidget(Vector3 skillPosition, int skillId)
        {
            // Each skill inherits the row's TreeType, so all skills spawned by one row share it.
            AssetProvider.GetWidget(_skillTreeSkillPrefab.AssetName, new SkillTreeSkillParameters{LocalPosition = skillPosition, SkillId = skillId, TreeType = Model.TreeType}, SkillsLayerTransform).Then(OnSkillInitialized);
        }

        private void OnSkillInitialized(Widget skill)
        {
            _skills.Add(skill);
        }

        public override void Dispose()
        {
            foreach (var line in _skillTreeLines)
            {
                line.Dispose();
            }

            _skillTreeLines.Clear();

            foreach (var skill in _skills)
            {
                skill.Dispose();
            }

            _skills.Clear();

            base.Dispose();
        }
    }
}
