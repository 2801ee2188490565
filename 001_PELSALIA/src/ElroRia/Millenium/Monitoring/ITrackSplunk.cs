/*
 * Abstracts tracking of one BaseSplunkEvent per Track call.
 */
namespace ElroRia.Millenium.Monitoring
{
    public interface ITrackSplunk
    {
        void Track(BaseSplunkEvent logEvent);
    }
}
