/*
 * Sprites and colours for one button style. ButtonWidget puts the normal and disabled images on
 * the background and hands the pressed and disabled images to the Button's sprite state.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    // Combines colour configs for Button elements
    public class ButtonStyleConfig : ScriptableObject
    {
        [Header ("Button")]
        public Sprite ButtonImage;
        public Sprite ButtonImagePressed;
        public Sprite ButtonImageDisabled;
        public Sprite ButtonDecoration;
        public ColorReference ButtonImageColor;
        public ColorReference ButtonImagePressedColor;
        public ColorReference ButtonImageDisabledColor;
        public ColorReference ButtonDecorationColor;

        public ColorReference TextColor;

        public ColorReference IconColor;
    }

}
