/*
 * Holds the Button, its text and a non-serialized path for one debug navigation entry.
 */
using System;
using ElroRia.Moonshots;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    public class DebugToolsNavigationItem : MoonshotsMonoBehaviour
    {
        public Button Button;
        public Text ButtonText;
        [NonSerialized] public string[] Path; 
    }
}
