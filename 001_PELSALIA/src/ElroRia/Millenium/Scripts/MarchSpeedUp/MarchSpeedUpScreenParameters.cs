/*
 * Parameters that tell the march speed-up screen which march to act on.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.MarchSpeedUp
{
    public class MarchSpeedUpScreenParameters : ScreenParameters
    {
        public long MarchId;

        /// <summary>
        /// The parameterless form leaves MarchId at 0, so it must be set before use.
        /// </summary>
        public MarchSpeedUpScreenParameters()
        {

        }

        public MarchSpeedUpScreenParameters(long marchId)
        {
            MarchId = marchId;
        }
    }
}
