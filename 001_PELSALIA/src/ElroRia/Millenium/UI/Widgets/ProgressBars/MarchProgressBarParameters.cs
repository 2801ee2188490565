/*
 * Data for a march progress bar: total and remaining time, and a description.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.UI.Widgets.ProgressBars
{
    public class MarchProgressBarParameters : WidgetParameters
    {
        public long TimeRemaining;
        public long TotalTime;
        public string Description;
    }
}
