namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Asks the device for a haptic feedback of the given kind.
	/// </summary>
	public class HapticFeedbackEvent : GameEvent
	{
		public HapticFeedbackEvent(HapticFeedbackType feedbackType)
		{
			FeedbackType = feedbackType;
		}

		public HapticFeedbackType FeedbackType { get; private set; }
	}
}
