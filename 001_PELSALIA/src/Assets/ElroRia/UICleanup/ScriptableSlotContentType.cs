/*
 * Holds a type name tagged by its attribute with SlotContent and resolves it to a Type on each
 * call; IsAssetValid needs a name that is set and resolves.
 */
namespace Assets.ElroRia.UICleanup
{
    using System;
    using global::ElroRia.Moonshots.Shared;
    using UnityEngine;

    public class ScriptableSlotContentType : ScriptableObject, IValidateAssetCallbackReceiver, IHasSerializedType
    {
        [SerializeField] [TypeAttribute(typeof(SlotContent))] private string _slotContentType;

        public Type GetSlotContentType()
        {
            return Type.GetType(_slotContentType);
        }

        public Type GetSerializedType()
        {
            return GetSlotContentType();
        }

        public bool IsAssetValid()
        {
            // Checking null first keeps Type.GetType from throwing on a null name.
            return _slotContentType != null && GetSlotContentType() != null;
        }
    }
}
