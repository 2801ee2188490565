/*
 * Per-state look that ButtonWidget reads: text colour from both its normal and disabled assets,
 * and icon colour and decoration from the disabled one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    public class ButtonStateConfig : ScriptableObject
    {
        [Header("Button")] public Sprite Decoration;

        [Header("Icon")] public ColorReference IconColor;
        public ColorReference InlineIconColor;

        [Header("Text")] public ColorReference TextColor;


    }
}
