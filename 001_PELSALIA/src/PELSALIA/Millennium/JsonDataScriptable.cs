/*
 * Abstract ScriptableObject base for the balancing containers: each subclass must define
 * IsAssetValid, while OnPrepareAsset defaults to returning true. Two string fields carry
 * EditorButton attributes that name those two methods.
 */
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public abstract class JsonDataScriptable : ScriptableObject, IPrepareAssetCallbackReceiver, IValidateAssetCallbackReceiver
    {
        [SerializeField, EditorButton("OnPrepareAsset")]
        private string PrepareButton;

        [SerializeField, EditorButton("IsAssetValid")]
        private string ValidateButton;

        [SerializeField]
        private string _jsonTextAssetName = "JsonFileName";

        public abstract bool IsAssetValid();

        public virtual bool OnPrepareAsset() => true;
    }
}
