/*
 * Inspector-editable record that pairs a quest asset with a double progress value.
 */
using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class SerializableBaseQuest
    {
        public WodIdAsset Quest;

        [Tooltip("Progress of completion [0..1]")]
        public double Progress;
    }
}
