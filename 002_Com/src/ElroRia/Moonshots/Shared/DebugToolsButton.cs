/*
 * Holds a pooled debug-menu button's text and Button; SectionButton marks buttons that open a
 * section.
 */
using System;
using ElroRia.Moonshots;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    public class DebugToolsButton : MoonshotsMonoBehaviour
    {
        public Text Text;
        public Button Button;
        [NonSerialized] public string[] Path;
        public bool SectionButton;
    }
}
