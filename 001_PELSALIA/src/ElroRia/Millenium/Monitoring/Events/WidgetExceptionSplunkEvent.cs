/*
 * Converts an exception raised in a JS widget into a monitoring event holding a short error text
 * and the widget's extra information.
 */
namespace ElroRia.Millenium.Monitoring.Events
{
    using System.Collections.Generic;

    using Moonshots.Shared;

    /// <summary>
    /// Handles sending an exceptions that occur in JS widgets.
    /// </summary>
    public class WidgetExceptionSplunkEvent : BaseSplunkEvent
    {
        public WidgetExceptionSplunkEvent(WidgetExceptionEvent error)
            : base((int)SplunkEventEnum.WidgetExceptionEvent)
        {
            // Joins the exception's type name and message with a colon; an
            // InvalidOperationException with message "bad" becomes
            // "InvalidOperationException:bad".
            ErrorMessage = string.Format("{0}:{1}", error.Exception.GetType().Name, error.Exception.Message);
            ExtraInfo = error.ExtraInfo;
        }

        public string ErrorMessage { get; private set; }

        public string ExtraInfo { get; private set; }

        protected override Dictionary<string, string> Serialize()
        {
            Dictionary<string, string> serializedData = base.Serialize();

            serializedData["errorMessage"] = ErrorMessage;
            // The widget's extra information is sent under the shared "additionalInfo" key.
            serializedData["additionalInfo"] = ExtraInfo;

            return serializedData;
        }
    }
}
