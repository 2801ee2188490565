/*
 * Holds the state of a second-queue entry: task type, activation flag and finish time. Set and
 * SetDateTime each return the instance for chaining. FinishTime keeps its default until
 * SetDateTime is called, and the flag defaults to false.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class SecondQueueAvailableTaskEntryWidgetParameters : WidgetParameters
    {
	    public bool SecondQueueActivated { get; private set; }
	    public DateTime FinishTime { get; private set; }
	    public string TaskType { get; private set; }

		public SecondQueueAvailableTaskEntryWidgetParameters Set(string taskType, bool secondQueueActivated = false)
		{
			SecondQueueActivated = secondQueueActivated;
			TaskType = taskType;
			return this;
		}

		public SecondQueueAvailableTaskEntryWidgetParameters SetDateTime(DateTime finishTime)
		{
			FinishTime = finishTime;
			return this;
		}
    }
}
