/*
 * Unity asset that holds an ordered list of second-queue entries, plus two player-level thresholds
 * exposed read-only. Each entry pairs a task type with the WOD id of a stat.
 * GetStatWodIdByTaskType walks the entries in array order and returns the stat id of the first
 * entry whose task type string matches.
 */
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using System;
using UnityEngine;

namespace ElroRia.Millenium.Tasks.Data
{
    [CreateAssetMenu(menuName = "ScriptableObjects/ScriptableSecondQueueTaskOrder")]
    public class ScriptableSecondQueueTaskOrder : ScriptableObject
    {
        [SerializeField]
        private SecondQueueTask[] _secondQueueTasks = new SecondQueueTask[3];

        [SerializeField]
        private int _hideEmptyQueueTrayWhilePlayerBelowLevel = 2;

        [SerializeField]
        private int _hideLockedPremiumQueuesWhilePlayerBelowLevel = 4;

        public SecondQueueTask[] SecondQueueTasks => _secondQueueTasks;

        public int HideEmptyQueueTrayWhilePlayerBelowLevel => _hideEmptyQueueTrayWhilePlayerBelowLevel;

        public int HideLockedPremiumQueuesWhilePlayerBelowLevel => _hideLockedPremiumQueuesWhilePlayerBelowLevel;

        /// <summary>
        /// Linear scan by exact string equality. With duplicate task types the earliest entry wins.
        /// A missing type or an empty array returns 0, so 0 here means no match.
        /// </summary>
        public int GetStatWodIdByTaskType(string taskType)
        {
            for (int i = 0; i < _secondQueueTasks.Length; i++)
            {
                SecondQueueTask item = _secondQueueTasks[i];
                if (item.TaskType == taskType)
                {
                    return item.StatWodId;
                }

            }
            return 0;
        }
    }

    [Serializable]
    public class SecondQueueTask
    {
        [SerializeField]
        private ScriptableTaskType _scriptableTaskType;
        [SerializeField]
        private WodIdAsset _numberOfSecondQueueStatModifiers;

        /// <summary>
        /// Both values are read through the referenced assets on every access rather than being
        /// cached in this entry.
        /// </summary>
        public string TaskType => _scriptableTaskType.TypeIdentifier;
        public int StatWodId => _numberOfSecondQueueStatModifiers.Id;

    }
}
