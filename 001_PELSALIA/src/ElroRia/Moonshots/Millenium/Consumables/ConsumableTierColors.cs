/*
 * Asset holding a configurable list of colour sets. Each TierColor groups a fill, a border and a
 * decoration colour, which the consumable widgets apply to their background, border and decoration
 * images.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Consumables
{
    public class ConsumableTierColors : ScriptableObject
    {
        [Serializable]
        public class TierColor
        {
            public ColorReference Fill;
            public ColorReference Border;
            public ColorReference Decoration;
        }

        public List<TierColor> TierColorConfig = new List<TierColor>();
    }
}
