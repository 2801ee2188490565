/*
 * Asset holding a list of label names, each paired with a fill color and a text color.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PELSALIA.Millennium {

    public class HighlightLabelInProjectConfiguration : ScriptableObject {

        [System.Serializable]
        public class LabelHightlight {

            public string Label;
            public Color FillColor;
            public Color TextColor;

            /// <summary>
            /// Returns the label, so an entry prints as its label text.
            /// </summary>
            public override string ToString() {
                return Label;
            }

        }
        public List<LabelHightlight> LabelHightlights;
    }
}
