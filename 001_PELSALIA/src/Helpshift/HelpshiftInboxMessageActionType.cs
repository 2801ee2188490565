/*
 * Inbox message action kinds; UNKNOWN is 0, the default, and the rest run from 1 to 6.
 */
namespace Helpshift
{
    public enum HelpshiftInboxMessageActionType
    {
        UNKNOWN = 0,
        OPEN_DEEP_LINK = 1,
        SHOW_FAQS = 2,
        SHOW_FAQ_SECTION = 3,
        SHOW_CONVERSATION = 4,
        SHOW_SINGLE_FAQ = 5,
        SHOW_ALERT_TO_RATE_APP = 6
    }
}
