/*
 * Task type whose maximum count is a fixed inspector value, replacing the base default of one. The
 * value defaults to int.MaxValue, which in practice means no limit.
 */
using PELSALIA.Millennium;
using UnityEngine;

namespace PELSALIA.Millennium.Tasks
{

    public class ScriptableStaticTaskType : ScriptableTaskType
    {
        [SerializeField]
        [Tooltip(
            "Indicates how many tasks of this type should the system support. Usually 1 to limit to one task of this type, or int.MaxValue if it should not be limited")]
        private int _maxTasksOfType = int.MaxValue; // By default, there should not be a limit

        public override int MaxTasksOfType { get => _maxTasksOfType; }
    }
}
