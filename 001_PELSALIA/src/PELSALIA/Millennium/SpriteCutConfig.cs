/*
 * Asset storing a serializable list of sprite slicing records, each with a name, rect, pivot,
 * alignment code and border.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PELSALIA.Millennium {

    [System.Serializable]
    public class SpriteCutConfig : ScriptableObject {

        [System.Serializable]
        public class SpriteMetaData {
            public int alignment;
            public Vector4 border;
            public string name;
            public Vector2 pivot;
            public Rect rect;
        }

        public List<SpriteMetaData> SpriteMetaDataInfo = new List<SpriteMetaData>();
    }
}
