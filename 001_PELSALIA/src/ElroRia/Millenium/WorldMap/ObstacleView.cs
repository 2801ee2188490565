/*
 * Spawns one pooled obstacle model for a world-map tile, picked by weighted chance from the
 * variations configured for a type index. SetRandomModel seeds UnityEngine.Random, picks the
 * variation index, fetches a tint for the tile and calls SetModel. SetModel takes the variation
 * from the pool, moves it to this view's position, tints it if allowed, applies shaders and
 * rotates it around Y. Tinted materials sit in a static cache shared by all views, keyed by mesh
 * name and RGBA color. RecycleModel returns the spawned model to its pool and forgets it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElroRia.Millenium.Utils;
using ElroRia.Millenium.WorldMap.Data;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace ElroRia.Millenium.WorldMap
{
    public class ObstacleView : MonoBehaviour
    {
        /// <summary>
        /// Outer key is the mesh name and inner key the tint packed as an RGBA uint; this class
        /// only adds entries and never removes them.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<uint, Material>> MATERIAL_CACHE_BY_COLOR = new Dictionary<string, Dictionary<uint, Material>>();
        
        /// <summary>
        /// Index into the chosen type's variation list; it keeps its previous value when no
        /// weighted pick succeeds.
        /// </summary>
        private int _modelIndex = 0;
        private GameObject _spawnedObstacleModelVariation;

        [SerializeField]
        private Vector2 _size;

        [Serializable]
        public class ObstacleModels
        {
            [SerializeField]
            private string _typeCode;
            public List<ObstacleProbability> ObstalceModelVariations = new List<ObstacleProbability>();
        }
        
        [Serializable]
        public class ObstacleProbability
        {
            public Transform Obstacle;
            /// <summary>
            /// A relative weight: shares come from dividing by the sum over all variations of the
            /// type, so 100 alone is not certainty when the others are non-zero.
            /// </summary>
            [Range(0, 100)] public int Probability = 100;
            public bool CanBeRotated = true;
            /// <summary>
            /// Y angles in degrees; an empty list falls back to the quarter turns in _rotation.
            /// </summary>
            public List<int> RotationAngles = new List<int>();
        }

        /// <summary>
        /// Indexed by the typeIndex passed to SetRandomModel.
        /// </summary>
        public List<ObstacleModels> ObstaclesPerTypeCode = new List<ObstacleModels>();
        
        /// <summary>
        /// RotateRandom assigns this list itself, not a copy, to every rotatable variation with no
        /// angles of its own.
        /// </summary>
        static private List<int> _rotation = new List<int>{0,90,180,270};

        [SerializeField]
        private bool _isTintable = true;

        public Vector2 Size
        {
            get { return _size; }
        }

        public void SetRandomModel(int seed, TileObstacleData tileObstacleData, int typeIndex)
        {
            WorldMapSystem worldMapSystem = Systems.Get<WorldMapSystem>();
            // A model is spawned only when typeIndex is below both the color-tile divider value
            // and the number of configured types; otherwise nothing spawns and no earlier model is
            // touched.
            if (typeIndex < worldMapSystem.ColorTileIds.ObstaclePivotOffsetDivider && ObstaclesPerTypeCode.Count > 0 && typeIndex < ObstaclesPerTypeCode.Count)
            {
                SetCurrentModelIndexByProbability(seed, typeIndex);

                // ChangeColor by ColorTile
                Color tintColor = worldMapSystem.ColorTileIds.TryGetRandomColorForSeed(tileObstacleData.ColorTileId, tileObstacleData.TileId);
                
                SetModel(tintColor, typeIndex);
            }
        }

        private void SetModel(Color tintColor, int typeIndex)
        {
            ObstacleModels obstacleModels = ObstaclesPerTypeCode[typeIndex];
            // If the index is out of range, or the pool returns nothing, no model is spawned and
            // nothing is tracked.
            ObstacleProbability obstacleProbability = _modelIndex < obstacleModels.ObstalceModelVariations.Count ? obstacleModels.ObstalceModelVariations[_modelIndex] : null;
            GameObject obstacleModelVariation = obstacleProbability != null ? obstacleProbability.Obstacle.gameObject.GetPoolObject() : null;
            if (obstacleModelVariation != null)
            {
                // Only the position is copied; the model is not parented to this view.
                obstacleModelVariation.transform.position = transform.position;
                _spawnedObstacleModelVariation = obstacleModelVariation.gameObject;

                if (_isTintable)
                {
                    ChangeColor(obstacleModelVariation, tintColor);
                }

                _spawnedObstacleModelVariation.ApplyShaders();

                RotateRandom(obstacleModelVariation.transform, typeIndex);
            }
        }

        private static void ChangeColor(GameObject obstacle, Color tintColor)
        {
            var renderer = obstacle.GetComponentInChildren<MeshRenderer>();
            var meshFilter = obstacle.GetComponentInChildren<MeshFilter>();

            // The cache is keyed by mesh name, so the first renderer seen for a mesh and color
            // decides which base material is copied.
            var meshName = meshFilter.sharedMesh.name;
            if(!MATERIAL_CACHE_BY_COLOR.TryGetValue(meshName, out var materials))
            {
                materials = new Dictionary<uint, Material>();
                MATERIAL_CACHE_BY_COLOR[meshName] = materials;
            }

            // Reuse needs an exact RGBA match; any other color creates a separate material.
            var tintColorUInt = tintColor.ToUIntRgba();
            if (!materials.TryGetValue(tintColorUInt, out var material))
            {
                material = new Material(renderer.sharedMaterial) { color = tintColor };
                materials[tintColorUInt] = material;
            }

            // The cached instance is shared by every obstacle with this mesh and tint, so changing
            // it changes all of them.
            renderer.material = material;

            obstacle.gameObject.ApplyShaders();
        }

        public void RecycleModel()
        {
            if (_spawnedObstacleModelVariation != null)
            {
                _spawnedObstacleModelVariation.Recycle();
                _spawnedObstacleModelVariation = null;
            }
        }

        private void SetCurrentModelIndexByProbability(int seed, int typeIndex)
        {
            // Seeding makes the pick repeatable for the same seed and weights. It also resets the
            // global UnityEngine.Random state for any later callers.
            Random.InitState(seed);
            float probabilityCumulationMax = GetProbabilityCount(typeIndex);
            float random = Random.Range(0f, 1f);
            float potentialModelProbabilities = 0;
            for (var i = 0; i < ObstaclesPerTypeCode[typeIndex].ObstalceModelVariations.Count; i++)
            {
                // Cumulative share, e.g. weights 50, 30, 20 give a total of 100 and thresholds
                // 0.5, 0.8 and 1.0; a draw of 0.65 first falls below 0.8, so index 1 is chosen.
                potentialModelProbabilities += ObstaclesPerTypeCode[typeIndex].ObstalceModelVariations[i].Probability / probabilityCumulationMax;
                if (random < potentialModelProbabilities)
                {
                    _modelIndex = i;
                    break;
                }
            }
        }
        
        private void RotateRandom(Transform obstacle, int obstacleModelIndex)
        {
            ObstacleProbability obstacle1 = ObstaclesPerTypeCode[obstacleModelIndex].ObstalceModelVariations[_modelIndex];
            if (obstacle1.CanBeRotated)
            {
                if (obstacle1.RotationAngles.Count==0)
                {
                    obstacle1.RotationAngles = _rotation;
                }
                // Child 0 of the model is rotated, so each model needs at least one child; the
                // angle index is drawn from the generator seeded earlier.
                obstacle.GetChild(0).localRotation = Quaternion.Euler(new Vector3(0f, obstacle1.RotationAngles[Random.Range(0, obstacle1.RotationAngles.Count)], 0f));
            }
        }

        private float GetProbabilityCount(int obstacleModelIndex )
        {
            // Weights are summed as an int and returned as a float, e.g. 50 + 30 + 20 = 100.
            int probability = 0;
            for (var i = 0; i < ObstaclesPerTypeCode[obstacleModelIndex].ObstalceModelVariations.Count; i++)
            {
                probability += ObstaclesPerTypeCode[obstacleModelIndex].ObstalceModelVariations[i].Probability;
            }
            return probability;
        }
    }
}
