namespace ElroRia.Moonshots.CoreTracking
{
	/// <summary>
	/// The groups that debug-only log lines are filed under.
	/// </summary>
	public enum DebuggingLogGroups
	{
		DATA_LOAD
	}
}
