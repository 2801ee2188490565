using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// An image coloured from a palette colour and shown or hidden without deactivating its
    /// object.
    /// </summary>
    public class ImageMoonshots : Image
    {
        private ColorReference _colorReference;

        public ColorReference ColorReference
        {
            get { return _colorReference; }
            set
            {
                _colorReference = value;
                color = value != null ? value.Value : Color.white;
            }
        }

        public bool Visible
        {
            get { return enabled; }
            set { enabled = value; }
        }
    }
}
