/*
 * ScriptableObject asset pairing a font with a font style for labels.
 */
using System;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class LabelFontConfig : ScriptableObject
    {
        public Font LabelFont;
        public FontStyle LabelFontStyle;
    }
}
