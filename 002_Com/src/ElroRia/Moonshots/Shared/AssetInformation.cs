/*
 * Serializable pair of strings: an asset's Name and its AssetBundle.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class AssetInformation
    {
        public string Name;

        public string AssetBundle;
    }
}
