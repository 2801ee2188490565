/*
 * Normal and pressed colours for the fill, decoration and border layers of DefaultButtonWidget.
 * The click sound, when set, takes priority over the widget's own sound.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class DefaultButtonStyleConfig : ScriptableObject
    {
        public ColorReference ButtonFillColor;
        public ColorReference ButtonFillPressedColor;
        public ColorReference ButtonDecorationColor;
        public ColorReference ButtonDecorationPressedColor;
        public ColorReference ButtonBorderColor;
        public ColorReference ButtonBorderPressedColor;
        public AudioAsset ClickSound;
    }
}
