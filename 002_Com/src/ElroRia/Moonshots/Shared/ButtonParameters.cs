/*
 * Settings that ButtonWidget applies: a click callback, type and style configs, and the main and
 * inline text and icons.
 */
using UnityEngine;
using System;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class ButtonParameters : WidgetParameters
    {
        public Action Action { get; set; }
        public ButtonTypeConfig Type;
        public ButtonStyleConfig Style;
        public string Text;
        public Sprite Icon;
        public string InlineText;
        public Sprite InlineIcon;
    }
}
