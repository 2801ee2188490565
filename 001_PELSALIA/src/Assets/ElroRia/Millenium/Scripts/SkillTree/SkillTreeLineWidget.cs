/*
 * Builds one connector line in the skill tree as a chain of segment widgets, one for each
 * consecutive pair of positions in the model, and later recolors those segments in place.
 * InitializeData queues one deferred request per segment and runs them through Promise.Sequence.
 * Each resolved segment is appended to _lineSegments, which RefreshLineState and Dispose then
 * walk. Subclasses decide through GetLineState whether the line starts fully lit, unlit or
 * partially lit.
 */
namespace Assets.ElroRia.Millenium.Scripts.SkillTree
{
    using System;
    using System.Collections.Generic;
    using global::ElroRia.Millenium.SkillTree;
    using global::ElroRia.Millenium.UnlockTree.Data;
    using global::ElroRia.Moonshots.Shared;
    using UnityEngine;
    using UnityEngine.UI;

    public abstract class SkillTreeLineWidget : Widget<SkillTreeLineParameters>
    {
        [SerializeField] private AssetReference SkillTreeLineSegmentPrefab;
        /// <summary>
        /// Filled only by OnLineSegmentInitialize. RefreshLineState assumes index i holds the
        /// segment built from positions i and i+1.
        /// </summary>
        protected List<Widget> _lineSegments = new List<Widget>();
        protected UnlockTreeRequirementLine _line;

        protected abstract SkillTreeLineState GetLineState();

        protected override IPromise InitializeData()
        {
            var initilizationList = new List<Func<IPromise>>();

            _line = Model.RequirementLine;

            // N positions give N-1 segments. With fewer than two positions no segment is requested
            // and the sequence has nothing to run.
            for (int i = 0; i < Model.LineSegmentWorldPositions.Count - 1; i++)
            {
                bool lineSegmentState;
                if (GetLineState() == SkillTreeLineState.PARTIAL)
                {
                    // PARTIAL lights every segment except the last one, index N-2. With 4
                    // positions, segments 0 and 1 are lit and segment 2 is not.
                    lineSegmentState = i != Model.LineSegmentWorldPositions.Count - 2;
                }
                else
                {
                    lineSegmentState = GetLineState() == SkillTreeLineState.LIT;
                }

                var parameters = new SkillTreeLineSegmentParameters
                {
                    StartWorldPosition = Model.LineSegmentWorldPositions[i],
                    EndWorldPosition = Model.LineSegmentWorldPositions[i + 1],
                    HighlightLine = lineSegmentState
                };

                // Each request is wrapped in a function, so nothing is fetched until
                // Promise.Sequence invokes it.
                initilizationList.Add(() =>
                {
                    return AssetProvider.GetWidget(SkillTreeLineSegmentPrefab.AssetName, parameters, transform).Then(OnLineSegmentInitialize);
                });
            }

            return Promise.Sequence(initilizationList);
        }

        public void RefreshLineState(SkillTreeLineState lineState)
        {
            // Requires that every segment from InitializeData has already been added; otherwise
            // _lineSegments[i] is out of range.
            for (int i = 0; i < Model.LineSegmentWorldPositions.Count - 1; i++)
            {
                bool lineSegmentState;
                if (lineState == SkillTreeLineState.PARTIAL)
                {
                    lineSegmentState = i != Model.LineSegmentWorldPositions.Count - 2;
                }
                else
                {
                    lineSegmentState = lineState == SkillTreeLineState.LIT;
                }

                var parameters = new SkillTreeLineSegmentParameters
                {
                    StartWorldPosition = Model.LineSegmentWorldPositions[i],
                    EndWorldPosition = Model.LineSegmentWorldPositions[i + 1],
                    HighlightLine = lineSegmentState
                };
                // Pushes new parameters to the existing segment instead of creating a new one.
                _lineSegments[i].UpdateData(parameters);
            }
        }

        private void OnLineSegmentInitialize(Widget lineSegment)
        {
            _lineSegments.Add(lineSegment);
        }

        public override void Dispose()
        {
            foreach (var segment in _lineSegments)
            {
                segment.Dispose();
            }

            _lineSegments.Clear();
            base.Dispose();
        }
    }
}
