/*
 * Feedback origin codes numbered from 1, so no member equals default 0.
 */
namespace Elroria.Core.Tracking
{
    public enum FeedbackSource
    {
	LOH_INGAME = 1,
       	INGAME_FEEDBACK = 2,
        RATING_FEEDBACK = 3,
    }
}
