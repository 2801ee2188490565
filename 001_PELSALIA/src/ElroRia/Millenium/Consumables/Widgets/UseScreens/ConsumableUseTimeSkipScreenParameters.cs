using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Consumables.Widgets.UseScreens
{
	/// <summary>
	/// Screen input carrying the task whose remaining time is to be shortened.
	/// </summary>
	public class ConsumableUseTimeSkipScreenParameters : global::ElroRia.Moonshots.Shared.ScreenParameters
	{
		/// <summary>
		/// Returns itself so the call can be chained.
		/// </summary>
		public ConsumableUseTimeSkipScreenParameters Set(ITask activeTask)
		{
			this.ActiveTask = activeTask;
			return this;
		}

		public ITask ActiveTask;
	}
}
