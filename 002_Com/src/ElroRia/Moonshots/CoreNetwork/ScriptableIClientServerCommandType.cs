/*
 * Asset that stores an IClientServerCommand type by name and resolves it at runtime; it counts as
 * valid only when that name resolves to a type.
 */
using System;
using ElroRia.Moonshots.CoreNetwork;
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.CoreNetwork
{    public class ScriptableIClientServerCommandType : ScriptableObject, IValidateAssetCallbackReceiver, IHasSerializedType   {
        [SerializeField]
        [Shared.Type(typeof(IClientServerCommand))]
        private String _serializedType;

        public System.Type GetSerializedType()
        {
            return System.Type.GetType(_serializedType);
        }

        #region IValidateAssetCallbackReceiver

        public bool IsAssetValid()
        {
            // The empty check runs first because Type.GetType throws on a null name, and a name
            // that does not resolve makes it return null.
            return !String.IsNullOrEmpty(_serializedType) && GetSerializedType() != null;
        }

        #endregion
    }
}
