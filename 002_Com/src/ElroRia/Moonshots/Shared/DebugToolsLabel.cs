/*
 * Pooled label widget for the debug menu; Init gives the caller a delegate that writes into Value,
 * so a stored element can update the visible text.
 */
using System;
using ElroRia.Moonshots;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    public class DebugToolsLabel : MoonshotsMonoBehaviour
    {
        public Text Label;
        public Text Value;
        [NonSerialized] public string[] Path;

        public void Init(ref Action<string> setValue)
        {
            setValue = SetText;
        }

        private void SetText( string value )
        {
            this.Value.text = value;
        }
    }
}
