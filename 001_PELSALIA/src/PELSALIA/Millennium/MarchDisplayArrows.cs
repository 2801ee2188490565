/*
 * Draws a march as pooled arrow lines that follow its route over time. Update(March) reads the
 * origin, target, returning flag and segment list, and works out a speed. It snaps the smoothed
 * position if that position has fallen too far behind, then rebuilds the lines while the display
 * is visible. The per-frame Update moves the current segment index forward and eases a smoothed
 * position toward the time-based one, at most once per frame. When the march is returning, it also
 * shortens the line being walked back, and it sends the smoothed position to every line's vehicle.
 * With ShowAllSegments each segment gets its own line, and only the remaining ones are drawn while
 * returning. Otherwise a single line runs from origin to target.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Attribution = ElroRia.Millenium.WorldMap.Attribution;

namespace PELSALIA.Millennium
{
    public class MarchDisplayArrows : MarchDisplay
    {
        /// <summary>
        /// Smoothed vehicle position. GetLerpedPosition eases it toward the current position, and
        /// Update(March) snaps it after a large jump.
        /// </summary>
        protected Vector3 PreviousPosition;
        protected List<MarchSegment> Segments;
        protected int CurrentSegment;
        /// <summary>
        /// Frame number of the last easing step, so several calls within one frame share a single
        /// step.
        /// </summary>
        protected int PreviousFrame;
        protected float Speed;
        /// <summary>
        /// Factor from the prefabs, multiplied into Speed before it is passed to each line.
        /// </summary>
        protected float SpeedMultiplier;
        protected bool Returning;
        protected bool ShowAllSegments;

        public Vector3 Origin { get; protected set; }
        public Vector3 Target { get; protected set; }

        protected WorldMapSystem WorldMapSystem;
        protected MarchSystem MarchSystem;

        /// <summary>
        /// Lines and LineComponents are parallel lists. The same index in each refers to the same
        /// pooled object, so they are always added to and removed from together.
        /// </summary>
        protected List<GameObject> Lines = new List<GameObject>();
        protected List<MarchLineComponent> LineComponents = new List<MarchLineComponent>();

        /// <summary>
        /// Distance above which Update(March) snaps PreviousPosition instead of letting it glide.
        /// </summary>
        protected const float LERP_FILTER = 1f;
        /// <summary>
        /// Fraction of the remaining gap covered per frame.
        /// </summary>
        protected const float LERP_FACTOR = 0.1f;

        public Attribution Attribution { get; protected set; }

        /// <summary>
        /// The base constructor runs first, so MarchDisplayPrefabs is already set when Init reads
        /// the speed multiplier.
        /// </summary>
        public MarchDisplayArrows(March march, Attribution attribution, MarchDisplayPrefabs marchDisplayPrefabs, bool showAllSegments) : base(march, marchDisplayPrefabs)
        {
            Init(march, attribution, showAllSegments);
        }

        /// <summary>
        /// The systems are fetched before Update(march), because UpdateMarch and GetCurrentPosition
        /// use them.
        /// </summary>
        public void Init(March march, Attribution attribution, bool showAllSegments)
        {
            Attribution = attribution;
            ShowAllSegments = showAllSegments;
            SpeedMultiplier = MarchDisplayPrefabs.MarchArrowsSpeedMultiplier;
            WorldMapSystem = Systems.Get<WorldMapSystem>();
            MarchSystem = Systems.Get<MarchSystem>();
            Update(march);
        }

        protected Vector3 GetCurrentPosition()
        {
            return MarchSystem.MarchMovementHelper.GetPosition(Segments, TimestampUtil.CurrentTime, CurrentSegment);
        }

        /// <summary>
        /// Each frame closes 10% of the gap. For example, from x 0 toward x 10 the result is 1,
        /// then 1.9 on the next frame. Repeated calls within the same frame return the same value.
        /// </summary>
        protected Vector3 GetLerpedPosition()
        {
            if (Time.frameCount > PreviousFrame)
            {
                PreviousFrame = Time.frameCount;
                PreviousPosition = Vector3.Lerp(PreviousPosition, GetCurrentPosition(), LERP_FACTOR);
            }
            return PreviousPosition;
        }

        public override void Update()
        {
            if (!Hidden)
            {
                // The search resumes from the cached index, because segments are only ever left
                // behind as time moves forward.
                CurrentSegment = GetCurrentSegment(CurrentSegment);
                Vector3 lerpedPosition = GetLerpedPosition();
                // Only a returning march reshapes its current line to start at the moving
                // position. Outbound lines keep their endpoints.
                if (Returning)
                {
                    UpdateCurrentMarchLine(lerpedPosition);
                }
                UpdateMarchLinesVehiclePosition();
            }
        }

        public override void Update(March march)
        {
            UpdateMarch(march);
            Vector3 currentPosition = GetCurrentPosition();
            // A jump of more than 1 unit, such as after a reroute, is applied at once instead of
            // eased.
            if (Vector3.Distance(PreviousPosition, currentPosition) > LERP_FILTER)
            {
                PreviousPosition = currentPosition;
            }
            if (!Hidden)
            {
                UpdateMarchLines();
            }
        }

        protected void UpdateMarch(March march)
        {
            base.Update(march);
            MovementData movementData = march.MovementData;

            // Without movement data, the segments, origin, target and speed keep their previous
            // values.
            if (movementData == null)
            {
                return;
            }

            List<WorldMapFloatSegment> segments = movementData.Segment;
            // The destination is taken from the target of the last server segment.
            WorldMapFloatSegment lastSegment = segments.Last();

            if (march.MovementData != null)
            {
                Origin = WorldMapSystem.GetGlobalPosition(march.MovementData.OriginPosition);
            }

            Target = WorldMapSystem.GetGlobalPosition(lastSegment.RegionId, lastSegment.Target.X, lastSegment.Target.Y);
            Returning = MarchSystem.IsMarchReturning(march);

            MarchModel marchModel = MarchSystem.GetMarchModel(Id);
            // If the march system has no model for this id, the previous segment list is kept.
            Segments = marchModel == null ? Segments : marchModel.Segments;
            CurrentSegment = GetCurrentSegment();
            if (March.DurationData != null)
            {
                // Speed is the straight-line distance from origin to target divided by the total
                // duration. For example, a distance of 300 over 120 seconds gives 2.5 per second.
                Speed = Vector3.Distance(Origin, Target) / March.DurationData.SecondsDuration;
            }
        }

        /// <summary>
        /// Steps forward past every segment whose end time has passed, but never beyond the last
        /// one. For segments ending at 10, 20 and 30 at time 25, the index goes 0, 1, 2 and stops,
        /// because 2 is the last index. The same happens at time 35. If Segments is null or shorter
        /// than index, the index is returned unchanged.
        /// </summary>
        protected int GetCurrentSegment(int index = 0)
        {
            if (Segments != null && Segments.Count > index)
            {
                double time = TimestampUtil.CurrentTime;
                while (Segments[index].EndTime <= time && index < Segments.Count - 1)
                {
                    index++;
                }
            }
            return index;
        }

        /// <summary>
        /// Number of lines needed. It is 1 unless ShowAllSegments is set. With 5 segments and the
        /// current one at index 2, a returning march needs 3 lines and an outbound march needs 5.
        /// </summary>
        protected int GetRemainingSegments()
        {
            int count = 1;
            if (ShowAllSegments)
            {
                count = Returning ? Segments.Count - CurrentSegment : Segments.Count;
            }
            return count;
        }

        /// <summary>
        /// Trims from the end of both lists together and gives each removed object back to its
        /// pool.
        /// </summary>
        protected void RemoveExtraLines()
        {
            if (ShowAllSegments)
            {
                int count = GetRemainingSegments();
                while (Lines.Count > count && Lines.Count > 0)
                {
                    LineComponents.RemoveAt(LineComponents.Count - 1);
                    Lines.Last().Recycle();
                    Lines.RemoveAt(Lines.Count - 1);
                }
            }
        }

        /// <summary>
        /// First trims, then grows the pool of lines to the required count, then configures each
        /// line. In all-segments mode, line lineIndex draws segment firstIndex. While returning,
        /// the first line starts at the smoothed position, so the part already walked is not drawn.
        /// </summary>
        protected void UpdateMarchLines()
        {
            RemoveExtraLines();
            while (Lines.Count < GetRemainingSegments())
            {
                GameObject gameObject = MarchDisplayPrefabs.MarchArrowsPrefab.GetPoolObject();
                Lines.Add(gameObject);
                LineComponents.Add(gameObject.GetComponent<MarchLineComponent>());
            }
            if (ShowAllSegments)
            {
                int firstIndex = Returning ? CurrentSegment : 0;
                int lineIndex = 0;
                while (firstIndex < Segments.Count)
                {
                    Vector3 origin = Returning && lineIndex == 0 ? GetLerpedPosition() : Segments[firstIndex].Source;

                    UpdateMarchLine(LineComponents[lineIndex],
                        origin,
                        Segments[firstIndex].Target,
                        Speed,
                        Segments[firstIndex].Angle,
                        Attribution);

                    firstIndex++;
                    lineIndex++;
                }
            }
            else
            {
                // In single-line mode, a returning march starts at the vehicle. The angle comes
                // from the actual endpoints, not from a segment.
                Vector3 origin = Returning ? GetLerpedPosition() : Origin;

                UpdateMarchLine(LineComponents[0],
                    origin,
                    Target,
                    Speed,
                    MarchDisplayHelper.GetAngle(origin, Target),
                    Attribution);
            }
        }

        /// <summary>
        /// Every line receives the same smoothed position.
        /// </summary>
        protected void UpdateMarchLinesVehiclePosition()
        {
            for (int i = 0; i < LineComponents.Count; i++)
            {
                LineComponents[i].SetVehiclePosition(GetLerpedPosition());
            }
        }

        /// <summary>
        /// Full setup: it updates the geometry, then the speed and attribution, and calls Setup
        /// last.
        /// </summary>
        protected void UpdateMarchLine(MarchLineComponent lineComponent, Vector3 origin, Vector3 target, float speed, float angle, Attribution attribution)
        {
            UpdateMarchLine(lineComponent, origin, target);

            lineComponent.SetSpeed(speed * SpeedMultiplier);
            lineComponent.SetAttribution(attribution);
            lineComponent.Setup();
        }

        /// <summary>
        /// Lighter update that changes only the returning flag, the endpoints, the clipping against
        /// the visible region and the scale. UpdateCurrentMarchLine calls it every frame without
        /// repeating Setup.
        /// </summary>
        public void UpdateMarchLine(MarchLineComponent lineComponent, Vector3 origin, Vector3 target)
        {
            lineComponent.SetReturning(Returning);
            lineComponent.SetOriginTarget(origin, target);
            lineComponent.UpdateClipping(WorldMapSystem.VisibleRegionGlobal);
            lineComponent.Rescale();
        }

        protected void UpdateCurrentMarchLine(Vector3 position)
        {
            // More lines than remaining segments means a segment was finished since the last
            // rebuild, so a full rebuild lines up the lines with the segments again.
            if (ShowAllSegments && Lines.Count > GetRemainingSegments())
            {
                UpdateMarchLines();
                return;
            }
            RemoveExtraLines();
            if (LineComponents.Count > 0 && Segments.Count > CurrentSegment)
            {
                Vector3 target = ShowAllSegments ? Segments[CurrentSegment].Target : Target;
                UpdateMarchLine(LineComponents[0], position, target);
            }
        }

        public override void Show()
        {
            // Hide recycled the lines, so the full Update(March) is needed to take and configure
            // new ones.
            if (Hidden)
            {
                Hidden = false;
                Update(March);
            }
        }

        public override void Hide()
        {
            Hidden = true;
            Recycle();
        }

        public override void Recycle()
        {
            if (Lines.Count > 0)
            {
                for (int i = 0; i < Lines.Count; i++)
                {
                    Lines[i].Recycle();
                }
                Lines.Clear();
                LineComponents.Clear();
            }
            base.Recycle();
        }

        /// <summary>
        /// A segment counts when its source-to-target line meets the rect. For a march that is not
        /// Own, it also needs its start, end or the vehicle within the larger half-extent plus the
        /// fade size of the rect center. For example, a 100×60 rect with fade 10 allows a distance
        /// of 60. If that second test fails, the loop moves on to the next segment.
        /// </summary>
        public override bool VisibleIn(Rect rect)
        {
            bool visible = false;
            for (int i = 0; i < Segments.Count && !visible; i++)
            {
                Vector2 src = MarchDisplayHelper.ToVector2(Segments[i].Source);
                Vector2 end = MarchDisplayHelper.ToVector2(Segments[i].Target);
                visible = rect.Intersects(src.x, src.y, end.x, end.y);
                if (visible && Attribution != Attribution.Own)
                {
                    Vector2 rectCenter = rect.center;
                    Vector2 pos = MarchDisplayHelper.ToVector2(GetLerpedPosition());
                    float dist = Mathf.Max(rect.width * 0.5f, rect.height * 0.5f);
                    bool arrowStartVisible = Vector2.Distance(src, rectCenter) <= dist + MarchDisplayPrefabs.MarchArrowsFadeSize;
                    bool arrowEndVisible = Vector2.Distance(end, rectCenter) <= dist + MarchDisplayPrefabs.MarchArrowsFadeSize;
                    bool arrowPositionVisible = Vector2.Distance(pos, rectCenter) <= dist + MarchDisplayPrefabs.MarchArrowsFadeSize;
                    visible = arrowStartVisible || arrowEndVisible || arrowPositionVisible;
                }
            }
            return visible;
        }
    }
}
