/*
 * Copies a given string into the assigned TextMesh, replacing whatever text it showed.
 */
using UnityEngine;

namespace ElroRia.Millenium.Utils
{
    public class SetTextMeshText : MonoBehaviour
    {
        [SerializeField]
        private TextMesh _textMesh;

        public void SetText(string text)
        {
            _textMesh.text = text;
        }
    }
}
