/*
 * Serializable data for the checkbox widgets, plus a slot wrapper that carries it.
 */
using System;
using UnityEngine;

namespace MoonshotsShared.UI.Widgets.CheckBox
{
    [Serializable]
    public class CheckBoxParameters : ElroRia.Moonshots.Shared.WidgetParameters
    {
        public ElroRia.Moonshots.Shared.LocalizationKey LabelText;
        public bool InitialState;
        /// <summary>
        /// SpriteId is an auto-property and OnStateChanged a delegate, so Unity's serializer stores
        /// neither.
        /// </summary>
        public string SpriteId { get; set; }
        public Sprite Icon;
        /// <summary>
        /// Called with the new state after each click.
        /// </summary>
        public Action<bool> OnStateChanged;
    }

    [Serializable]
    public class CheckBoxSlotContent : ElroRia.Moonshots.Shared.SlotContent
    {
        public CheckBoxParameters Parameters;
    }
}
