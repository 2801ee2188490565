/*
 * Implements ILog with methods that accept a message and an optional context and do nothing with
 * either, so logging through it produces no output.
 */
namespace ElroRia.Moonshots.Shared
{
    public class GGLogWrapper : ILog
    {
		public GGLogWrapper ()
		{
		}

        public void Log(object message, object context = null)
        {
        }

        public void LogWarning(object message, object context = null)
        {
        }
        
        public void LogError(object message, object context = null)
        {
        }
    }
}
