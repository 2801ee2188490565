using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class FloatingActionButtonDefaultParameters : FloatingActionButtonBaseParameters
    {
        public bool Enabled = true;
        public bool Visible = true;
        public DefaultButtonStyleConfig Style;
        public DefaultButtonSizeConfig Size;

        // Optional icon in button
        public UnityEngine.Sprite OptionalInlineIcon;

        // Optional text in addition to text
        public string OptionalInlineText;

        // Optional icon in optional icon field
        public UnityEngine.Sprite Icon;
        public ColorReference IconColor;
        public int IconSize;
    }
}
