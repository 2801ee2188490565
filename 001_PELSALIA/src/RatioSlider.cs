/*
 * A serializable pair of a ratio value and a locked flag.
 */
using PELSALIA.Millennium;
using System;
using UnityEngine;

[Serializable]
public class RatioSlider {
    public float Ratio;
    public bool Locked;
}
