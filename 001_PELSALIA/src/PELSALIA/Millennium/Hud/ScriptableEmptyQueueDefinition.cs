/*
 * Holds configured values for one empty-queue entry (task type, definition type, group and a
 * settable sorting index) and orders entries against other IEmptyQueueDefinition values.
 */
using ElroRia.Millenium.Tasks.Data;
using UnityEngine;

namespace PELSALIA.Millennium.Hud
{
    public class ScriptableEmptyQueueDefinition : ScriptableObject, IEmptyQueueDefinition, System.IComparable<IEmptyQueueDefinition>
    {
        [SerializeField]
        private TaskTypeEnum _taskType;
        public TaskTypeEnum TaskType => _taskType;

        [SerializeField]
        private EmptyQueueDefinitionType _definitionType;
        public EmptyQueueDefinitionType DefinitionType => _definitionType;

        [SerializeField]
        private int _group;
        public int Group => _group;

        [SerializeField]
        private int _sortingIndex;

        public int SortingIndex
        {
            get => _sortingIndex;
            set => _sortingIndex = value;
        }

        /// <summary>
        /// A higher Group comes first, because the comparison is reversed, then a lower
        /// SortingIndex, then a lower DefinitionType value. For example, group 3 sorts before group
        /// 1, and within one group index 2 sorts before index 5.
        /// </summary>
        public int CompareTo(IEmptyQueueDefinition other)
        {
            var result = other.Group.CompareTo(Group);
            if (result == 0)
            {
                result = SortingIndex.CompareTo(other.SortingIndex);
            }

            if (result == 0)
            {
                result = ((int)DefinitionType).CompareTo((int)other.DefinitionType);
            }

            return result;
        }
    }
}
