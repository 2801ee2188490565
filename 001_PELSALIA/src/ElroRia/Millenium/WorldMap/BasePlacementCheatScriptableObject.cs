/*
 * Asset holding base placement cheat settings: a player base WodID, a minimum spacing and a list
 * of ratio sliders.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap
{
    public class BasePlacementCheatScriptableObject : ScriptableObject
    {
        public int PlayerBaseWodID = 20100001;
        public int minSpacing = 1;
        public List<RatioSlider> SliderList = new List<RatioSlider>();
    }
}
