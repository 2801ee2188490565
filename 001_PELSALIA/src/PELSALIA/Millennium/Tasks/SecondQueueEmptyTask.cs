/*
 * Represents a second-queue slot that holds no real task, as an ITask that reports itself
 * finished, with empty labels and a zero item id. Its finish time comes from the remaining seconds
 * of an optional active buff. Instances sort among themselves by the position of their type in the
 * task system's second-queue order.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Tasks;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.Tasks
{
    public class SecondQueueEmptyTask : ITask
    {
        public SecondQueueEmptyTask(string type, QueueMode modeOfQueue, IActiveBuff activeBuff = null) 
        {
            Type = type;
            ModeOfQueue = modeOfQueue;
            // With no buff the finish time is now, so SecondsDuration is 0; a buff with 90 seconds
            // left gives a duration of about 90, rounded up.
            var secondsLeft = activeBuff != null ? activeBuff.SecondsRemaining : 0;
            FinishTime = DateTime.Now.AddSeconds(secondsLeft);
            SecondsDuration = (int)Math.Ceiling((FinishTime - DateTime.Now).TotalSeconds);
        }

        public string UniqueId => Type;
        public long UniqueIdPerType => 0;
		public string Type { get; private set; }
		public DateTime FinishTime { get; private set; }
		public int SecondsDuration { get; private set; }
		/// <summary>
		/// Recomputed from FinishTime on each read; the setter discards any assigned value.
		/// </summary>
		public long SecondsLeft { get => (long) Math.Ceiling((FinishTime - DateTime.Now).TotalSeconds); set { } }
		public bool IsFinished => true;
		public int WodItemId => 0;
		public string Name => Type;
		public string PrimaryLabelText => string.Empty;
		public string SecondaryLabelText => string.Empty;
		public string IconSprite => string.Empty;
		public QueueMode ModeOfQueue { get; private set; }

        public int CompareTo(ITask other)
        {
            if (other is SecondQueueEmptyTask sqTask)
            {
                var manager = Systems.Get<MillenniumTaskSystem>();
                var secondQueueTasksOrder = manager.SecondQueueTaskOrder.SecondQueueTasks;
				var taskOrder = IndexOf(Type, secondQueueTasksOrder);
				var thatOrder = IndexOf(sqTask.Type, secondQueueTasksOrder);
				return taskOrder.CompareTo(thatOrder);
			}
            
            // Against any other kind of task, this one reports itself as sorting first.
            return -1;
        }
        
		private static int IndexOf(string type, SecondQueueTask[] secondQueueTasks)
		{
			for (int i = 0; i < secondQueueTasks.Length; i++)
			{
				var sqTask = secondQueueTasks[i];
				if (type.Equals(sqTask.TaskType))
				{
					return i;
				}
			}

			// A type missing from the order gets -1, so it sorts ahead of every listed type.
			return -1;
		}

        public enum QueueMode
        {
            BuffIsActiveButUnused,
            BuffIsInactiveButAvailable
        }

        public void UseConsumable(Dictionary<int, int> neededConsumables, bool buyAndUse)
        {
            
        }

        public void OnCancel()
        {
        }
    }
}
