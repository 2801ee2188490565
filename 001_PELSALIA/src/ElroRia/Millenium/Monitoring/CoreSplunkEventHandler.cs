/*
 * Base for MonoBehaviours that subscribe to game events and send matching Splunk events through an
 * ITrackSplunk sender assigned from outside.
 */
using UnityEngine;

namespace ElroRia.Millenium.Monitoring
{
    public abstract class CoreSplunkEventHandler : MonoBehaviour
    {
        private ITrackSplunk _sender;
        public ITrackSplunk CommandSender
        {
            set { _sender = value; }
        }

        public abstract void AddListeners();

        public abstract void RemoveListeners();

        /// <summary>
        /// Forwards to the assigned sender, which has to be set first.
        /// </summary>
        protected void Track(BaseSplunkEvent baseSplunkEvent)
        {
            _sender.Track(baseSplunkEvent);
        }
    }
}
