using System.Collections.Generic;
using ElroRia.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {
    /// <summary>
    /// Splits milestones into groups of SET_SIZE for display and keeps the points each milestone in
    /// the current group requires.
    /// </summary>
    public class MtfProgressSnapshot {
        public const int SET_SIZE = 3;
        private int _setStart;
        private int _setIndex;
        private long[] _milestonesPoints;
        private long _setStartPoints;
        private int _currentMilestone;
        private long _points;

        public long[] MilestonesPoints {
            get { return _milestonesPoints; }
        }

        public int MilestoneSetIndex {
            get { return _setIndex; }
        }

        public int MilestoneSetStart {
            get { return _setStart; }
        }

        public int CurrentMilestone {
            // Position of the current milestone within its group, from 0 to SET_SIZE - 1; SET_SIZE
            // once every milestone is reached.
            get { return _currentMilestone - _setStart; }
        }

        public int MilestonesCount {
            get { return _milestonesPoints.Length; }
        }

        public void GetParams(MtfSeasonType type, long points) {
            MtfSystem mtfSystem = Systems.Get<MtfSystem>();
            List<MtfMilestoneWod> milestoneList = mtfSystem.GetMilestones(type);
            _currentMilestone = mtfSystem.GetMilestone(type, points);
            // Rounds down to the start of the group. Example: milestone 7 with SET_SIZE 3 gives
            // start 6 and set index 2. Once every milestone is reached (the current one the count)
            // the group stays the last one.
            _setStart = Mathf.Min(_currentMilestone, milestoneList.Count - 1) / SET_SIZE * SET_SIZE;
            _milestonesPoints = new long[SET_SIZE];
            _setIndex = _setStart / SET_SIZE;
            // The group's bar starts at the last milestone of the group before it, or at 0.
            _setStartPoints = _setStart > 0 ? milestoneList[_setStart - 1].CumulativePointsRequired : 0;
            // In the last group, slots past the end of the list stay 0.
            for (int i = 0; i < SET_SIZE && (_setStart + i) < milestoneList.Count; i++) {
                _milestonesPoints[i] = milestoneList[_setStart + i].CumulativePointsRequired;
            }
        }
        
        /// <summary>
        /// Each third of the bar covers one milestone gap. Example: currentPartition 1, milestones
        /// 100 and 250, 175 points: 1/3 + 75/150 * 1/3 = 0.5.
        /// </summary>
        public float GetCurrentProgress(long currentPoints) {
            float partitionProgress = 1f / SET_SIZE;
            int currentPartition = _currentMilestone - _setStart;
            float progress = currentPartition * partitionProgress;
            // True once every milestone is reached: the last group is full.
            if (currentPartition == SET_SIZE) {
                progress = 1f;
            }
            else if (currentPartition > 0) {
                int previousPartition = currentPartition - 1;
                float delta = currentPoints - _milestonesPoints[previousPartition];
                // A zero slot, which happens past the end of the list, or two equal thresholds
                // make this 0. The division then yields infinity or NaN.
                float total = _milestonesPoints[currentPartition] - _milestonesPoints[previousPartition];
                progress += delta / total * partitionProgress;
            }
            else {
                // Measured from the group's start: 0 points for the first group, the previous
                // group's last milestone for the others.
                float total = _milestonesPoints[0] - _setStartPoints;
                progress += (currentPoints - _setStartPoints) / total * partitionProgress;
            }
            return progress;
        }
    }
}
