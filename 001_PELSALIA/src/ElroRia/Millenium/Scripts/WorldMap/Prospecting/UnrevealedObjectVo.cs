/*
 * Carries a colour and a level text for an unrevealed object, both set by the constructor.
 */
using System;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.WorldMap.Prospecting
{
    public class UnrevealedObjectVo
    {
        public Color Color;

        public String Level;

        public UnrevealedObjectVo(String level, Color color)
        {
            Color = color;
            Level = level;
        }
    }
}
