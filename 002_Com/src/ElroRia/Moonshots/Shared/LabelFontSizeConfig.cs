/*
 * ScriptableObject asset holding a single integer font size for labels.
 */
using System;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class LabelFontSizeConfig : ScriptableObject
    {
        public int FontSize;
    }
}
