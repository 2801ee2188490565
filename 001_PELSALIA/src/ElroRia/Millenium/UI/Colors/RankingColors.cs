using UnityEngine;

namespace ElroRia.Millenium.UI.Colors
{
    /// <summary>
    /// Colours of the top positions of a ranking (position 1 first); every other position takes
    /// the default.
    /// </summary>
    public class RankingColors : ScriptableObject
    {
        [SerializeField]
        private RankingColor[] _topPositions = new RankingColor[0];

        [SerializeField]
        private RankingColor _default;

        public RankingColor this[int position]
        {
            get { return position >= 1 && position <= _topPositions.Length ? _topPositions[position - 1] : _default; }
        }
    }
}
