/*
 * Shows one march on the world map, as an abstract base that subclasses extend. It keeps the march
 * record, its id and a local start and end time built from the march's duration data. The
 * constructor fills these from the current timestamp. Update(March) recomputes them but only
 * replaces them when the end time has drifted by more than the filter, so small jitter between
 * refreshes leaves them in place. Remove only calls Recycle, which subclasses override to give
 * back their pooled scene objects.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Attribution = ElroRia.Millenium.WorldMap.Attribution;

namespace PELSALIA.Millennium
{
    public abstract class MarchDisplay
    {
        /// <summary>
        /// Tolerance in seconds that Update(March) allows on EndTime before it replaces the stored
        /// window.
        /// </summary>
        protected const float UPDATE_TIME_FILTER = 1f;

        protected MarchDisplayPrefabs MarchDisplayPrefabs;
        
        protected MarchDisplay(March march, MarchDisplayPrefabs marchDisplayPrefabs)
        {
            March = march;
            Id = march.MarchData.Id;
            if (march.DurationData != null)
            {
                SecondsDuration = march.DurationData.SecondsDuration;
                // The start is backdated by the time already elapsed. For example, current time
                // 1000, 30 seconds since start and a duration of 120 give StartTime 970 and
                // EndTime 1090. Without DurationData all three values stay 0.
                StartTime = TimestampUtil.CurrentTime - march.DurationData.SecondsSinceStart;
                EndTime = StartTime + march.DurationData.SecondsDuration;
            }

            MarchDisplayPrefabs = marchDisplayPrefabs;
        }

        public long Id { get; protected set; }
        public March March { get; protected set; }
        public double SecondsDuration { get; protected set; }
        public double StartTime { get; protected set; }
        public double EndTime { get; protected set; }
        public bool Hidden { get; protected set; }
        public virtual bool VisibleCrossRegion { get { return false; } }

        public virtual void Update()
        {
            
        }

        public virtual void Update(March march)
        {
            March = march;
            if (march.DurationData != null)
            {
                SecondsDuration = march.DurationData.SecondsDuration;
                double currentStartTime = TimestampUtil.CurrentTime - march.DurationData.SecondsSinceStart;
                double currentEndTime = currentStartTime + march.DurationData.SecondsDuration;

                // With a stored EndTime of 1090, a new end of 1090.6 is kept out (0.6 is not over
                // 1), while 1092 replaces both times. SecondsDuration is updated either way.
                if (System.Math.Abs(EndTime - currentEndTime) > UPDATE_TIME_FILTER)
                {
                    StartTime = currentStartTime;
                    EndTime = currentEndTime;
                }
            }
        }

        /// <summary>
        /// The base ignores the reason and only recycles.
        /// </summary>
        public virtual void Remove(MarchRemovalReason reason = MarchRemovalReason.REMOVE_UNKNOWN)
        {
            Recycle();
        }
        
        public virtual void Recycle()
        {

        }

        public virtual void Show()
        {
            Hidden = false;
        }

        public virtual void Hide()
        {
            Hidden = true;
        }
        
        public abstract bool VisibleIn(Rect rect);
    }
}
