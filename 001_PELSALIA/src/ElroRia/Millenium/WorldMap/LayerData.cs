/*
 * Serializable holder for a list of integer layers; the constructor copies the given sequence into
 * a new list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap
{
    [Serializable]
    public class LayerData
    {
        public List<Int32> LayerList;

        public LayerData(IEnumerable<Int32> layerList)
        {
            this.LayerList = new List<Int32>(layerList);
        }
    }
}
