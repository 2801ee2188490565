using System;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Monitoring.Events
{
    /// <summary>
    /// An exception thrown inside a widget, with what the widget adds about its state.
    /// </summary>
    public class WidgetExceptionEvent : GameEvent
    {
        public Exception Exception { get; private set; }

        public string ExtraInfo { get; private set; }

        public WidgetExceptionEvent Set(Exception exception, string extraInfo)
        {
            Exception = exception;
            ExtraInfo = extraInfo;
            return this;
        }
    }
}
