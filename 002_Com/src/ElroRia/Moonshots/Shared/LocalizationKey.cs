using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// A localization key as an asset; the key is the asset's name. Its text in the current
    /// language comes from LocalizationKeyExtensions.Text.
    /// </summary>
    public class LocalizationKey : ScriptableObject
    {
        public string Key { get { return name; } }
    }
}
