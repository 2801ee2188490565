/*
 * ScriptableObject validator holding a list of exception objects. Its IsAssetValid returns true
 * without reading that list.
 */
using System;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class MissingReferencesValidator : ScriptableObject, IValidateAssetCallbackReceiver
    {
        [Tooltip("In case this objects come from plugins and can't be fixed")]
        public UnityEngine.Object[] Exceptions = new UnityEngine.Object[0];

        public bool IsAssetValid ()
        {
            return true;
        }
    }
}
