/*
 * Maps trigger strings to the IOneTimeRewardTriggerHandler components on the same GameObject. The
 * map is built on the first lookup, so components added later are never seen. Null or empty
 * triggers return null without a lookup.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class OneTimeRewardTriggerHandlers : MonoBehaviour, IOneTimeRewardTriggerHandlerHolder
    {
        private Dictionary<string, IOneTimeRewardTriggerHandler> _triggerHandlersDictionary;

        public IOneTimeRewardTriggerHandler GetTriggerHandler(string trigger)
        {
            if (_triggerHandlersDictionary == null)
            {
                var handlers = GetComponents<IOneTimeRewardTriggerHandler>();
                _triggerHandlersDictionary = new Dictionary<string, IOneTimeRewardTriggerHandler>(handlers.Length);

                for (var i = 0; i < handlers.Length; i++)
                {
                    var handler = handlers[i];
                    // Indexer assignment means that when two handlers report the same Trigger, the
                    // later one in GetComponents order wins. A null Trigger throws here.
                    _triggerHandlersDictionary[handler.Trigger] = handler;
                }
            }

            IOneTimeRewardTriggerHandler triggerHandler = null;
            if (!string.IsNullOrEmpty(trigger))
            {
                _triggerHandlersDictionary.TryGetValue(trigger, out triggerHandler);
            }

            return triggerHandler;
        }
    }
}
