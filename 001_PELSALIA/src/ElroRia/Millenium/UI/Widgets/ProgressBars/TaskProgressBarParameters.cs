/*
 * Holds a task bar's input: the task, two alternating descriptions, and whether the secondary fill
 * shows.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.UI.Widgets.ProgressBars
{
    public class TaskProgressBarParameters : WidgetParameters
    {
        public string PrimaryDescription;
        public string SecondaryDescription;
        public ITask TaskModel;
        public bool ShowSecondaryProgressBar;
    }
}
