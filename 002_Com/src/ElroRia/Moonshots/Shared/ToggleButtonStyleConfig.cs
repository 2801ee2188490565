/*
 * Normal, pressed and disabled sprites for a toggle button, with one set for the unselected state
 * and one for the selected state.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class ToggleButtonStyleConfig : ScriptableObject
    {
        [Header("Unselected")]
        public Sprite UnselectedButtonImage;
        public Sprite UnselectedButtonImagePressed;
        public Sprite UnselectedButtonImageDisabled;

        [Header("Selected")]
        public Sprite SelectedButtonImage;
        public Sprite SelectedButtonImagePressed;
        public Sprite SelectedButtonImageDisabled;
    }
}
