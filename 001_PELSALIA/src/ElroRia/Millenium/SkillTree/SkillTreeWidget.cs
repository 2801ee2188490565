/*
 * Builds a skill tree screen from an unlock tree structure. It first loads one widget per tree
 * row, alternating row and spacer assets, and runs these loads one after another so that `_rows`
 * fills in row order. It then sorts the tree's leaves and requirement lines by row and spawns them
 * into those rows in timed batches. Each x position comes from a 25-entry column table, measured
 * from this widget's width once a frame has rendered. A scroll event moves the content so a
 * skill's row is centered when that row lies outside the visible band.
 */
using System.Collections;
using System.Collections.Generic;
using ElroRia.Millenium.Scripts.SkillTree.Events;
using ElroRia.Millenium.UnlockTree.Data;
using ElroRia.Millenium.WorldMap.Prospecting;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Serialization;

namespace ElroRia.Millenium.SkillTree
{
    /// <summary>
    /// Unity adds an `EventHandler` component automatically when this component is added, and
    /// blocks removing it while this component is present.
    /// </summary>
    [RequireComponent(typeof(EventHandler))]
    public abstract class SkillTreeWidget : Widget<SkillTreeWidgetParameters>
    {
        /// <summary>
        /// Size of the column table. `CreateColumnsPositions` hard-codes the center at index 12,
        /// which is the middle only while this stays 25.
        /// </summary>
        private const int COLUMNS = 25;

        [SerializeField]
        protected RectTransform Content;

        /// <summary>
        /// Static, so one `WaitForSeconds` object is shared by every instance and by both spawning
        /// coroutines for the 0.3 second pause between batches.
        /// </summary>
        static readonly WaitForSeconds WAIT_FOR_NEXT_SKILL_BATCH = new WaitForSeconds(0.3f);

        /// <summary>
        /// `FormerlySerializedAs` lets Unity read values stored under the field name
        /// `SkillTreeRow`, so existing serialized asset references still load.
        /// </summary>
        [SerializeField]
        [FormerlySerializedAs("SkillTreeRow")]
        private AssetReference _skillTreeRow;

        [SerializeField]
        [FormerlySerializedAs("SkillTreeSpace")]
        private AssetReference _skillTreeSpace;

        /// <summary>
        /// Indexed by tree row: entry i is the widget loaded for row i, so leaf and line Y
        /// coordinates look up their parent row here.
        /// </summary>
        private List<SkillTreeRow> _rows = new List<SkillTreeRow>();

        /// <summary>
        /// Filled with 25 entries by `CreateColumnsPositions`; a coordinate's X value indexes it to
        /// get the local x position.
        /// </summary>
        private List<Vector3> _columnPositions = new List<Vector3>();

        /// <summary>
        /// Runs on `UpdatesSystem`, not on this component, so `StopAllCoroutines` in `Dispose`
        /// cannot reach it and it is stopped explicitly there.
        /// </summary>
        private Coroutine _setupCoroutine;

        protected override IPromise InitializeData()
        {
            this.Listeners().Add<ScrollToSkillEvent>(OnScrollToSkillEvent);

            var numberOfRows = Model.TreeStructure.Rows;
            // Factories rather than started promises: `Promise.Sequence` invokes each one only
            // after the previous finishes, which keeps `OnRowInitialized` appending rows in index
            // order.
            var rowPromises = new List<System.Func<IPromise>>(numberOfRows);
            for (var i = 0; i < numberOfRows; i++)
            {
                // Even indices load a skill row and odd indices a spacer. Both go into `_rows`, so
                // row coordinates count spacers too; for example, 5 rows give row, space, row,
                // space, row.
                if (i % 2 == 0)
                {
                    rowPromises.Add(() => AssetProvider.GetWidget(_skillTreeRow.AssetName,
                            new SkillTreeRowParameters()
                            {
                                TreeType = Model.TreeStructure.TreeType
                            },
                            Content)
                        .Then(OnRowInitialized));
                }
                else
                {
                    rowPromises.Add(() => AssetProvider.GetWidget(_skillTreeSpace.AssetName,
                            new SkillTreeRowParameters()
                            {
                                TreeType = Model.TreeStructure.TreeType
                            },
                            Content)
                        .Then(OnRowInitialized));
                }
            }

            // The skill tree is built only after every row exists, because spawning indexes
            // `_rows` by row coordinate.
            return Promise.Sequence(rowPromises)
                .Then(() => { InitializeSkillTree(); });
        }

        public void OnRowInitialized(Widget row)
        {
            _rows.Add(row.GetComponent<SkillTreeRow>());
        }

        private void InitializeSkillTree()
        {
            var lines = new List<UnlockTreeRequirementLine>();
            var nodes = new List<UnlockTreeLeaf>();
            // Every leaf contributes itself and all of its requirement lines; dictionary order
            // does not matter because both lists are sorted next.
            foreach (var uniqueId in Model.TreeStructure.SkillLeaves.Keys)
            {
                nodes.Add(Model.TreeStructure.SkillLeaves[uniqueId]);
                lines.AddRange(Model.TreeStructure.SkillLeaves[uniqueId].RequirementLines);
            }

            // Sorting by row lets spawning proceed in ascending row order; `List.Sort` is not
            // stable, so order within one row is unspecified.
            nodes.Sort(CompareLeaves);
            lines.Sort(CompareLines);

            var updatesSystem = Systems.Get<UpdatesSystem>();
            // Stopping a setup left from an earlier call means only the latest setup coroutine
            // keeps running.
            if (_setupCoroutine != null)
            {
                updatesSystem.StopCoroutine(_setupCoroutine);
            }
            _setupCoroutine = updatesSystem.StartCoroutine(SetupAndPositionUiElements(lines, nodes));

            // Sent synchronously, before the setup coroutine's first frame wait ends, so listeners
            // receive it before any skill or line is spawned.
            EventsManager.SendEvent<SkillTreeLoadedEvent>();
        }

        private void OnScrollToSkillEvent(ScrollToSkillEvent eventData)
        {
            var id = eventData.SkillCharacteristicWodId;
            UnlockTreeLeaf leaf;
            // Ids not in the tree are ignored.
            if (Model.TreeStructure.SkillLeaves.TryGetValue(id, out leaf))
            {
                var treeRect = rectTransform;
                var treeGraphicalHeight = treeRect.rect.height;
                var treeYReference = Content.localPosition.y;
                // Visible band in content space: from the content's current y offset to that
                // offset plus this widget's height.
                var visibleRange = new Range<float>(treeYReference, treeYReference + treeGraphicalHeight);
                var rowIndex = leaf.Coordinate.Y;
                var rectPositionY = Mathf.Abs(_rows[rowIndex].transform.localPosition.y);

                // Example: height 800, content y 0 and a row at 1500 give the band 0–800, which
                // misses the row. Content y becomes 1100, and the band 1100–1900 is centered on
                // 1500.
                if (!visibleRange.ContainsValue(rectPositionY))
                {
                    Content.localPosition = new Vector3(
                        Content.localPosition.x,
                        rectPositionY - (treeGraphicalHeight / 2f),
                        Content.localPosition.z
                    );
                }
            }
        }

        /// <summary>
        /// Orders leaves by row Y only, ascending; X is ignored, so leaves in one row compare
        /// equal.
        /// </summary>
        public int CompareLeaves(UnlockTreeLeaf leaf1, UnlockTreeLeaf leaf2)
        {
            if (leaf1.Coordinate.Y < leaf2.Coordinate.Y)
            {
                return -1;
            }

            if (leaf1.Coordinate.Y > leaf2.Coordinate.Y)
            {
                return 1;
            }

            // compare equal
            return 0;
        }

        /// <summary>
        /// Orders lines by the row Y of their last coordinate, which is the point
        /// `CreateLinesCoroutine` uses to choose the row that draws the line.
        /// </summary>
        public int CompareLines(UnlockTreeRequirementLine line1, UnlockTreeRequirementLine line2)
        {
            if (line1.LineCoordinateList[line1.LineCoordinateList.Count - 1].Y < line2.LineCoordinateList[line2.LineCoordinateList.Count - 1].Y)
            {
                return -1;
            }

            if (line1.LineCoordinateList[line1.LineCoordinateList.Count - 1].Y > line2.LineCoordinateList[line2.LineCoordinateList.Count - 1].Y)
            {
                return 1;
            }

            // compare equal
            return 0;
        }

        /// <summary>
        /// Waits one frame so sizes are valid, then builds the column table. It starts the line and
        /// skill coroutines on this component, so they run interleaved and `Dispose` stops them
        /// with `StopAllCoroutines`.
        /// </summary>
        IEnumerator SetupAndPositionUiElements(List<UnlockTreeRequirementLine> lines, List<UnlockTreeLeaf> nodes)
        {
            // wait for the widget to be rendered and have the correct sizes
            yield return new WaitForEndOfFrame();

            // Must run before the spawning coroutines, which index `_columnPositions`.
            CreateColumnsPositions();

            StartCoroutine(CreateLinesCoroutine(lines));
            StartCoroutine(CreateSkillsCoroutine(nodes));
        }

        void CreateColumnsPositions()
        {
            var rectTransform = GetComponent<RectTransform>();

            _columnPositions.Clear();

            for (int i = 0; i < COLUMNS; i++)
            {
                _columnPositions.Add(new Vector2());
            }

            // The center column sits at this widget's local x; y is zeroed because only x is read
            // from the table.
            var currentPosition = (Vector2)transform.localPosition;
            currentPosition.y = 0;

            var centerColumnIndex = 12;
            // 13 steps: col 0 writes the center, and col 12 reaches indices 0 and 24, covering all
            // 25 entries.
            var restOfColums = COLUMNS - centerColumnIndex;

            _columnPositions[12] = currentPosition;

            // using 50 because that's the default width of skill icon
            var columnWidth = (rectTransform.rect.width - 50) / COLUMNS;

            // Example: width 550 gives columnWidth (550 − 50) / 25 = 20, so column 10 is center x
            // − 40 and column 14 is center x + 40.
            for (var col = 0; col < restOfColums; col++)
            {
                _columnPositions[centerColumnIndex - col] = currentPosition - new Vector2(columnWidth * col, 0.0f);
                _columnPositions[centerColumnIndex + col] = currentPosition + new Vector2(columnWidth * col, 0.0f);
            }
        }

        private IEnumerator CreateSkillsCoroutine(IList<UnlockTreeLeaf> skillsCoordinates)
        {
            //Waiting of items layout to move its position and proper evaluation to get the valid position
            yield return new WaitForEndOfFrame();

            // Spawns ten skills, then waits 0.3 seconds before the next ten. For example, 25
            // skills spawn as 10, wait, 10, wait, 5.
            var batchLoadSize = 10;
            for (var i = 0; i < skillsCoordinates.Count; i++)
            {
                var rowId = skillsCoordinates[i].Coordinate.Y;
                // The skill goes into its own row's widget, so the position passed carries only
                // the column x, with y and z at 0.
                _rows[rowId].SpawnSkillWidget(
                    ConvertSkillCoordinatesToLocalPosition(rowId, skillsCoordinates[i].Coordinate.X),
                    skillsCoordinates[i].LeafWodId);

                batchLoadSize -= 1;
                if (batchLoadSize <= 0)
                {
                    batchLoadSize = 10;
                    yield return WAIT_FOR_NEXT_SKILL_BATCH;
                }
            }
        }

        IEnumerator CreateLinesCoroutine(IList<UnlockTreeRequirementLine> treeLines)
        {
            //Waiting of items layout to move its position and proper evaluation to get the valid position
            yield return null;

            var batchLoadSize = 10;
            for (var i = 0; i < treeLines.Count; i++)
            {
                // Copied before reversing so the line's own coordinate list keeps its order. After
                // reversal, the first point is the line's last coordinate, and that point's row
                // draws it.
                var reversedCoordinates = new List<UnlockTreeCoordinate>(treeLines[i].LineCoordinateList);
                reversedCoordinates.Reverse();
                var rowId = reversedCoordinates[0].Y;
                _rows[rowId].DrawNewLine(ConvertLineCoordinatesToLocalPositions(reversedCoordinates), treeLines[i]);

                batchLoadSize -= 1;
                if (batchLoadSize <= 0)
                {
                    batchLoadSize = 10;
                    yield return WAIT_FOR_NEXT_SKILL_BATCH;
                }
            }
        }

        private List<Vector3> ConvertLineCoordinatesToLocalPositions(IList<UnlockTreeCoordinate> coordinates)
        {
            var positions = new List<Vector3>();
            // Each point's y is made relative to the drawing row, so the first point lands at y 0.
            // Example: drawing row at y −300 and a point in a row at y −200 give that point y 100.
            var offset = _rows[coordinates[0].Y].transform.localPosition.y;
            for (var i = 0; i < coordinates.Count; i++)
            {
                var currentCoordinate = coordinates[i];
                var position = Vector3.zero;
                position.x = _columnPositions[currentCoordinate.X].x;
                position.y = _rows[currentCoordinate.Y].GetComponent<RectTransform>().localPosition.y;
                position.y -= offset;

                Mathf.Abs(position.y);
                positions.Add(position);
            }

            return positions;
        }

        protected Vector3 ConvertSkillCoordinatesToLocalPosition(int row, int column)
        {
            return new Vector3(_columnPositions[column].x, 0f, 0f);
        }


        public override void Dispose()
        {
            // Teardown order: listeners first so no scroll runs during it, then the setup
            // coroutine on `UpdatesSystem`, then this component's spawning coroutines, all before
            // the rows they write into are disposed.
            this.Listeners().RemoveAll();
            if (_setupCoroutine != null)
            {
                Systems.Get<UpdatesSystem>().StopCoroutine(_setupCoroutine);
                _setupCoroutine = null;
            }
            StopAllCoroutines();
            DisposeRows();
            base.Dispose();
        }

        protected void DisposeRows()
        {
            // Each row widget is disposed and the list emptied, so rows loaded later index from 0
            // again.
            for (int i = 0; i < _rows.Count; i++)
            {
                _rows[i].Dispose();
            }

            _rows.Clear();
        }
    }

    [System.Serializable]
    public class SkillTreeWidgetParameters : WidgetParameters
    {
        /// <summary>
        /// Supplies the row count, tree type and the leaves keyed by id that drive the whole build.
        /// </summary>
        public UnlockTreeStructure TreeStructure;
    }
}
