/*
 * Holds a type name as a serialized string, tagged by its attribute with SlotContentBehaviour, and
 * resolves it with Type.GetType on every call instead of caching the result.
 */
namespace Assets.ElroRia.UICleanup
{
    using System;
    using global::ElroRia.Moonshots.Shared;
    using UnityEngine;

    public class ScriptableSlotContentBehaviourType : ScriptableObject, IValidateAssetCallbackReceiver, IHasSerializedType
    {
        [SerializeField] [TypeAttribute(typeof(SlotContentBehaviour))] private string _slotContentBehaviourType;

        public Type GetSlotContentBehaviourType()
        {
            return Type.GetType(_slotContentBehaviourType);
        }

        public Type GetSerializedType()
        {
            return GetSlotContentBehaviourType();
        }

        public bool IsAssetValid()
        {
            // Null is checked first because Type.GetType throws on a null name; a name that does
            // not resolve yields null and fails validation.
            return _slotContentBehaviourType != null && GetSlotContentBehaviourType() != null;
        }
    }
}
