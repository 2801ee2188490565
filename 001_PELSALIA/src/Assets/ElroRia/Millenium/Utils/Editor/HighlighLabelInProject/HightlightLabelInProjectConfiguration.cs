/*
 * Stores a serializable list of label entries, each pairing a label string with a fill color and a
 * text color; each entry's ToString returns only its label.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Assets.ElroRia.Millenium.Utils.Editor.HighlighLabelInProject
{
    public class HightlightLabelInProjectConfiguration : ScriptableObject
    {
        [System.Serializable]
        public class LabelHightlight
        {
            public string Label;
            public Color FillColor;
            public Color TextColor;

            public override string ToString()
            {
                return Label;
            }
        }

        public List<LabelHightlight> LabelHightlights;
    }
}
