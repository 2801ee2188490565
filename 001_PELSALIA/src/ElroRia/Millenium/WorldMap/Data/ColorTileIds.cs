/*
 * Maps colors sampled from world-map data to tile ids, and picks display colors for tile ids, all
 * stored as an editable asset. The obstacle-type and tint-area lookups scan their lists in order.
 * Each returns the first entry whose red, green and blue all lie within COLOR_EPSILON of the
 * queried color, so alpha never matters and overlapping entries resolve to the earliest one.
 * TryGetRandomColorForSeed turns a tile id back into one of several color variations chosen by a
 * seed, and IsAssetValid checks that the variation list can be used for that.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Scripts.Utils;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Assertions.Comparers;
using UnityEngine.Serialization;

namespace ElroRia.Millenium.WorldMap.Data
{
    [CreateAssetMenu(fileName = "ColorTileIds", menuName = "ScriptableObjects/ColorTileIds")]
    public class ColorTileIds : ScriptableObject, IValidateAssetCallbackReceiver
    {
        /// <summary>
        /// Pairs one reference color with the tile id it stands for.
        /// </summary>
        [Serializable]
        public class ColorTileId
        {
            public Color TileColor;
            public int TileId;
        }

        [Serializable]
        public class ColorVariationsTileId : IValidateAssetCallbackReceiver
        {
            public Int32 ColorId;
            public List<Color> ColorVariations;

            /// <summary>
            /// Valid only when the list exists, has at least one color and holds no null element;
            /// an empty list would make the modulo in TryGetRandomColorForSeed divide by zero.
            /// </summary>
            public bool IsAssetValid()
            {
                bool isValid = ColorVariations != null && ColorVariations.Count > 0 &&
                               !ColorVariations.HasAnyNullElement();
                return isValid;
            }
        }

        /// <summary>
        /// Its TileColor is what TryGetRandomColorForSeed returns when no variation entry has the
        /// requested id.
        /// </summary>
        public ColorTileId ObstacleColorTileId;

        public int ObstaclePivotOffsetDivider = 10;

        private const float COLOR_EPSILON = 0.01f;

        [SerializeField]
        private List<ColorVariationsTileId> _colorVariationsTileIdList = new List<ColorVariationsTileId>();

        [FormerlySerializedAs("ObstacleColorTypeId"), SerializeField]
        private List<ColorTileId> _obstacleColorTypeId = new List<ColorTileId>();

        [FormerlySerializedAs("ObstacleColorTintAreaId"), SerializeField]
        private List<ColorTileId> _obstacleColorTintAreaId = new List<ColorTileId>();

        public ColorTileId FindObstacleTypeId(Color code)
        {
            for (int i = 0; i < _obstacleColorTypeId.Count; ++i)
            {
                ColorTileId colorTileId = _obstacleColorTypeId[i];
                if (ColorAreEqual(code, colorTileId.TileColor))
                {
                    return colorTileId;
                }
            }

            return null;
        }

        public ColorTileId FindObstacleColorTintAreaId(Color code)
        {
            for (int i = 0; i < _obstacleColorTintAreaId.Count; ++i)
            {
                ColorTileId colorTileId = _obstacleColorTintAreaId[i];
                if (ColorAreEqual(code, colorTileId.TileColor))
                {
                    return colorTileId;
                }
            }

            return null;
        }

        /// <summary>
        /// Resolves through the tint-area list only, not the obstacle-type list; a color with no
        /// match yields 0.
        /// </summary>
        public int GetColorIdByColor(Color code)
        {
            ColorTileId colorTileId = FindObstacleColorTintAreaId(code);

            if (colorTileId != null)
            {
                return colorTileId.TileId;
            }

            return 0;
        }

        /// <summary>
        /// Example: (0.500, 0.20, 0.10) matches (0.505, 0.20, 0.10) because every channel differs
        /// by at most 0.01, but it does not match (0.52, 0.20, 0.10).
        /// </summary>
        private static bool ColorAreEqual(Color c1, Color c2)
        {
            return FloatComparer.AreEqual(c1.r, c2.r, COLOR_EPSILON) &&
                   FloatComparer.AreEqual(c1.g, c2.g, COLOR_EPSILON) &&
                   FloatComparer.AreEqual(c1.b, c2.b, COLOR_EPSILON);
        }

        /// <summary>
        /// Uses the first entry whose ColorId equals colorTileId and picks a variation by
        /// remainder, so with three variations a seed of 7 gives index 1, and the same seed always
        /// gives the same color.
        /// </summary>
        public Color TryGetRandomColorForSeed(int colorTileId, int seed)
        {
            ColorVariationsTileId colorVariationsTileId = null;
            for (var i = 0; i < _colorVariationsTileIdList.Count; ++i)
            {
                ColorVariationsTileId variationsTileId = _colorVariationsTileIdList[i];
                if (variationsTileId.ColorId == colorTileId)
                {
                    colorVariationsTileId = variationsTileId;
                    break;
                }
            }

            return colorVariationsTileId == null
                ? ObstacleColorTileId.TileColor
                : colorVariationsTileId.ColorVariations[seed % colorVariationsTileId.ColorVariations.Count];
        }

        public bool IsAssetValid()
        {
            // Every entry must exist before its own IsAssetValid is called, and the loop stops at
            // the first invalid entry.
            bool isValid = _colorVariationsTileIdList != null && _colorVariationsTileIdList.Count > 0 &&
                           !_colorVariationsTileIdList.HasAnyNullElement();
            if (isValid)
            {
                for (int i = 0; i < _colorVariationsTileIdList.Count; ++i)
                {
                    ColorVariationsTileId colorVariationsTileId = _colorVariationsTileIdList[i];
                    bool valid = colorVariationsTileId.IsAssetValid();
                    if (valid == false)
                    {
                        isValid = false;
                        break;
                    }
                }
            }

            return isValid;
        }
    }
}
