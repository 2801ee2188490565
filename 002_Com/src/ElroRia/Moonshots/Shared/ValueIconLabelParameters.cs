/*
 * Parameters for ValueIconLabel; only the Icon's name is used, to pick the sprite loaded at init.
 */
using System;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class ValueIconLabelParameters : WidgetParameters
    {
        public string Text;
        public TextStyleConfig TextStyle;
        public Sprite Icon;
        public ColorReference IconColor;
        public ColorReference IconBackgroundColor;
    }
}
