using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// A named colour of the palette, kept as an asset so widgets and configs share it.
    /// </summary>
    public class ColorReference : ScriptableObject
    {
        [SerializeField]
        private Color _value = Color.white;

        public Color Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
