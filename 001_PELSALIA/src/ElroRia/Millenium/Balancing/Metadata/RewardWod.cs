/*
 * Serializable reward data with an item id, an amount and a reward type, usable as a widget model.
 */
using ElroRia.Moonshots.Shared;
using System;

namespace ElroRia.Millenium.Balancing.Metadata {
    [Serializable]
    public sealed class RewardWod : ItemWod, IWidgetModel {
        public int WodItemId;
        public int Amount;
        public RewardType RewardType;
    }
}
