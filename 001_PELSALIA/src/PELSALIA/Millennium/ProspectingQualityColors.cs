using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Colours of each prospecting quality (index = quality); a quality without an entry takes
    /// the default.
    /// </summary>
    public class ProspectingQualityColors : ScriptableObject
    {
        [Serializable]
        public class QualityColor
        {
            public ColorReference Base;

            public ColorReference Extra;
        }

        [SerializeField]
        private QualityColor[] _qualities = new QualityColor[0];

        [SerializeField]
        private QualityColor _default;

        public QualityColor Default { get { return _default; } }

        public QualityColor this[int quality]
        {
            get { return quality >= 0 && quality < _qualities.Length ? _qualities[quality] : _default; }
        }
    }
}
