/*
 * Quality record for material blueprints, with a cost-and-time reduction coefficient and
 * per-quality weights for how much a material counts toward crafting quality. Only the first
 * weight is required; absent keys for weights two to six leave those doubles at 0.
 * GetWeightForQuality turns the weights into a cumulative total.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ElroRia.Millenium.Balancing.Metadata;
using UnityEngine;
using Newtonsoft.Json;

namespace PELSALIA.Millennium.Crafting.Metadata
{
    [Serializable]
    public sealed class CraftingMaterialBlueprintQualityWod : ItemWod
    {
        [JsonProperty("Quality", Required = Required.Always)]
        [SerializeField]
        public int Quality;

        [JsonProperty("MaterialContributionToCraftingQuality", Required = Required.Always)]
        [SerializeField]
        public WeightContributionWod Weights;

        [JsonProperty("CostAndTimeReductionByQualityCoef", Required = Required.Always)]
        [SerializeField]
        public double QualityCostAndTimeReduction;
    }

    [Serializable]
    public sealed class WeightContributionWod
    {
        [JsonProperty("WeightingQuality01", Required = Required.Always)]
        [SerializeField]
        public double WeightingQuality01;

        [DefaultValue(0)]
        [JsonProperty("WeightingQuality02")]
        [SerializeField]
        public double WeightingQuality02;

        [DefaultValue(0)]
        [JsonProperty("WeightingQuality03")]
        [SerializeField]
        public double WeightingQuality03;

        [DefaultValue(0)]
        [JsonProperty("WeightingQuality04")]
        [SerializeField]
        public double WeightingQuality04;

        [DefaultValue(0)]
        [JsonProperty("WeightingQuality05")]
        [SerializeField]
        public double WeightingQuality05;

        [DefaultValue(0)]
        [JsonProperty("WeightingQuality06")]
        [SerializeField]
        public double WeightingQuality06;

        /// <summary>
        /// The cache is built on the first call and is excluded from JSON by JsonIgnore.
        /// </summary>
        [JsonIgnore]
        private List<double> _weights = null;

        /// <summary>
        /// Returns the sum of the first quality weights. For example, with weights 0.5, 0.3 and
        /// 0.2, quality 2 gives 0.5 + 0.3 = 0.8. A quality of 0 or below skips the loop and returns
        /// 0. A quality above 6 indexes past the six-entry list and throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public double GetWeightForQuality(int quality)
        {
            // The list copies the field values once, so weight fields changed after the first call
            // are not reflected.
            if(_weights == null || _weights.Count == 0)
            {
                _weights = new List<double>()
                { 
                    WeightingQuality01,
                    WeightingQuality02,
                    WeightingQuality03,
                    WeightingQuality04,
                    WeightingQuality05,
                    WeightingQuality06
                };
            }
            
            double result = 0;
            for(int i = 0; i < quality; i++)
            {
                result += _weights[i];
            }

            return result;
        }
    }
}
