/*
 * Serializable per-event flags: whether an EventID persists, and whether immediately.
 */
using System;

namespace Core.Tracking
{
	[Serializable]
	public struct TrackingEventPersistenceVO
	{
		public int  EventID;
		public bool Persist;
		public bool PersistImmediately;
	}
}
