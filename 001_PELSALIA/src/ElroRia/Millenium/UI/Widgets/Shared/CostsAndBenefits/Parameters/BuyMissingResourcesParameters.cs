/*
 * Data for a buy-missing-resources widget: the costs to list, a localization key for its text, and
 * the buy button action. The list constructor stores the given list reference, while the
 * parameterless one fills three fixed item ids with quantities 100, 200 and 300.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Balancing.Metadata;
using UnityEngine;

namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters
{
    [Serializable]
    public class BuyMissingResourcesParameters : WidgetParameters
    {
        public LocalizationKey BuyMissingResourcesTextId;

        public List<IQuantityItemWod> Costs;

        public Action BuyButtonAction;

        public BuyMissingResourcesParameters(List<IQuantityItemWod> costList)
        {
            Costs = costList;
        }

        public BuyMissingResourcesParameters()
        {
            Costs = new List<IQuantityItemWod>();
            Costs.Add(new QuantityItemWod(1011003, 100L));
            Costs.Add(new QuantityItemWod(1011004, 200L));
            Costs.Add(new QuantityItemWod(1011005, 300L));
        }
    }
}
