/*
 * Shows a marker at a march's destination while the march is outbound. Update(March) takes the
 * destination from the last movement segment and gives the marker back to its pool once the march
 * is returning. Show takes a fresh marker and refreshes it, and Hide and Recycle give it back.
 * VisibleIn tests only the destination point.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class MarchDisplayMeetingPoint : MarchDisplay
    {
        protected GameObject MeetingPoint;
        protected Vector3 Target;
        protected bool Returning;

        protected WorldMapSystem WorldMapSystem;
        protected MarchSystem MarchSystem;

        public MarchDisplayMeetingPoint(March march, MarchDisplayPrefabs marchDisplayPrefabs) : base(march, marchDisplayPrefabs)
        {
            Init(march);
        }

        public void Init(March march)
        {
            WorldMapSystem = Systems.Get<WorldMapSystem>();
            MarchSystem = Systems.Get<MarchSystem>();

            // During construction Returning and Hidden still hold their defaults of false, so a
            // marker is always taken here. Update then releases it if the march turns out to be
            // returning.
            if (!Returning && !Hidden)
            {
                AddMarchMeetingPoint();
            }
            Update(march);
        }

        public override void Update(March march)
        {
            base.Update(march);
            // MovementData and at least one segment are used without checks, so every march shown
            // this way has to carry them.
            MovementData movementData = march.MovementData;

            var lastSegment = movementData.Segment.Last();
            Target = WorldMapSystem.GetGlobalPosition(lastSegment.RegionId, lastSegment.Target.X, lastSegment.Target.Y);
            Returning = MarchSystem.IsMarchReturning(march);

            if (!Returning)
            {
                UpdateMarchMeetingPoint(Target);
            }
            else if (MeetingPoint != null)
            {
                MeetingPoint.Recycle();
                MeetingPoint = null;
            }
        }

        #region MEETING_POINT

        protected void AddMarchMeetingPoint()
        {
            MeetingPoint = MarchDisplayPrefabs.MarchMeetingPointPrefab.GetPoolObject();
        }

        /// <summary>
        /// When no marker is held, for example after a release on return, the move is skipped.
        /// </summary>
        protected void UpdateMarchMeetingPoint(Vector3 position)
        {
            if (MeetingPoint != null)
            {
                MeetingPoint.transform.position = position;
            }
        }

        #endregion

        public override void Show()
        {
            if (Hidden)
            {
                Hidden = false;
                AddMarchMeetingPoint();
                Update(March);
            }
        }

        /// <summary>
        /// Recycle clears the marker, so Show must take a new one.
        /// </summary>
        public override void Hide()
        {
            Hidden = true;
            Recycle();
        }

        public override void Recycle()
        {
            if (MeetingPoint != null)
            {
                MeetingPoint.Recycle();
                MeetingPoint = null;
            }
            base.Recycle();
        }
        public override bool VisibleIn(Rect rect)
        {
            return rect.Contains(MarchDisplayHelper.ToVector2(Target));
        }
    }
}
