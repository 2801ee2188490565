/*
 * Two shapes for vault investment settings: a serializable bundle pairing an InvestmentOption with
 * stat assets for duration, limits and interest, and a plain option holding those as numbers.
 */
using System;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Vault;
using Newtonsoft.Json;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class VaultInvestmentStatsBundle
    {
        public InvestmentOption InvestmentOption;
        public WodIdAsset VaultDurationStat;
        public WodIdAsset VaultMinInvestmentStat;
        public WodIdAsset VaultMaxInvestmentStat;
        public WodIdAsset VaultInteresetStat;
    }

    public class VaultLevelOption
    {
        public InvestmentOption InvestmentOption;
        public int MaxInvestment;
        public int MinInvestment;
        public int Duration;
        public float Interest;

        /// <summary>
        /// True only when all four values are zero or negative; e.g. Duration 0 with Interest 0.5
        /// is not empty.
        /// </summary>
        public bool IsEmpty()
        {
            return MaxInvestment <= 0
                && MinInvestment <= 0
                && Duration <= 0
                && Interest <= 0f;
        }
    }
}
