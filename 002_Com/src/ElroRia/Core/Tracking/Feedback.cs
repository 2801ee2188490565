/*
 * Player feedback tracking event; Serialize turns Feedback_source_id into the FeedbackSource
 * value's name, and each field becomes a form field under its own name.
 */
namespace Elroria.Core.Tracking
{
    public class Feedback : TrackingEvent
    {
        public override int EventId => FeedbackConstants.EVENT_ID;

        public int GameId;
        public int InstanceId;
        public int NetworkId;
        public int ZoneId;
        public string PlayerId;
        public int Client_timestamp;
        public int Date;
        public string Feedback_source_language_code;
        public FeedbackSource Feedback_source_id;
        public string Feedback_data;
    }
}
