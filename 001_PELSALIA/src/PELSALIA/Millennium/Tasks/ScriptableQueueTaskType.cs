/*
 * Task type whose maximum task count is read from a stat on every access. It fetches StatsSystem
 * lazily, returns the stat's value truncated to int, and falls back to 1 when the system or the
 * stat is missing.
 */
using UnityEngine;

using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Tasks
{
    
    public class ScriptableQueueTaskType : ScriptableTaskType
    {
        [SerializeField] private WodIdAsset _numberOfQueuesWodId;
        
        private StatsSystem _statsSystem;
        
        public override int MaxTasksOfType {
            get
            {
                // The system lookup is repeated on each read until it returns a non-null system,
                // which is then kept.
                if (_statsSystem == null)
                {
                    _statsSystem = Systems.Get<StatsSystem>();
                }

                if (_statsSystem)
                {
                    var stat = _statsSystem.GetStatById(_numberOfQueuesWodId.Id);
                    if (stat != null)
                        return (int) stat.Value;
                }

                return 1;
            }
        }
    }
}
