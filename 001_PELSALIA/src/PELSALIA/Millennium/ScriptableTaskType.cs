/*
 * Unity asset that names a task type through an inspector-set TaskTypeEnum and caches the matching
 * string on first use. It builds unique task ids from that string. It allows one task of the type
 * unless a subclass overrides MaxTasksOfType. Asset validation rejects None and any enum value
 * without a string name.
 */
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class ScriptableTaskType : ScriptableObject, IValidateAssetCallbackReceiver, ITaskType
    {
        protected const int DEFAULT_AMOUNT_OF_QUEUES = 1;

        [SerializeField]
        private TaskTypeEnum _taskType;

        private string _typeIdentifier = null;

        public virtual int MaxTasksOfType => DEFAULT_AMOUNT_OF_QUEUES;

        public string TypeIdentifier
        {
            get
            {
                // The check is for empty rather than only null, so a null result from
                // EnumToStringType is retried on every read instead of being cached.
                if (string.IsNullOrEmpty(_typeIdentifier))
                {
                    _typeIdentifier = TaskType.EnumToStringType(_taskType);
                }
                return _typeIdentifier;
            }
        }

        public string GetUniqueIdentifierFromUniqueTypeIdentifier(long uniqueTypeTaskIdentifier) => TaskType.CreateUniqueIdFrom(TypeIdentifier,
            uniqueTypeTaskIdentifier);

        public bool IsAssetValid()
        {
            return _taskType != TaskTypeEnum.None && TaskType.EnumToStringType(_taskType) != null;
        }
    }
}
