/*
 * ScriptableObject asset holding one TextAnchor for label alignment.
 */
using System;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class LabelAlignmentConfig : ScriptableObject
    {
        public TextAnchor TextAnchor;
    }
}
