/*
 * Serializable widget parameters for a reward list, holding rewards and abilities as quantity
 * items plus a queue task type, and slot content that carries them.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits
{
    [Serializable]
    public class RewardListParameters : WidgetParameters
    {
        public List<IQuantityItemWod> Rewards;
        public List<IQuantityItemWod> Abilities;
        public string QueueTaskType;
    }

    [Serializable]
    public class RewardListSlotContent : SlotContent
    {
        public RewardListParameters Parameters;
    }
}
