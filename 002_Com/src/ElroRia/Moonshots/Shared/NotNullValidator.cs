/*
 * ScriptableObject validator whose IsAssetValid returns true for every asset.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{

    public class NotNullValidator: ScriptableObject, IValidateAssetCallbackReceiver
    {
        public bool IsAssetValid()
        {
            return true;
        }
    }
}
