/*
 * Abstract widget that shows a current amount against a limit, as a localized label and a progress
 * bar. Subclasses supply Capacity and Value. InitializeData spawns the bar and the label in
 * parallel and then calls UpdateDisplay. UpdateDisplay returns early until the label instance
 * exists, so subclasses can call it safely from event handlers that fire before spawning finishes.
 */
using System.Linq;
using ElroRia.Millenium.UI.Widgets.ProgressBars;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.Units.Widgets.Common
{
    public abstract class BuildingCapacityBar:Widget<WidgetParameters>
    {
        [SerializeField] [SlotConstrain(typeof(ProgressBar_OLD))] protected SlotContent CapacityProgressBar;
        [SerializeField] [SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent CapacityLabel;
        [SerializeField] private LocalizationKey _capacityLabelLocKey;
        protected abstract float Capacity { get;  }
        protected abstract float Value { get;  }

        protected override IPromise InitializeData()
        {
            return Promise.All(
                SpawnContentInLayout(CapacityProgressBar, new ProgressBarParameters(0.25f)),
                SpawnContentInLayout(CapacityLabel, CapacityLabel.Parameters))
                .Then(UpdateDisplay);
        }

        protected void UpdateDisplay()
        {
            if(CapacityLabel.contentInstance == null)
                return;
            
            // The localization key is formatted with Value first and Capacity second, and both are
            // read fresh from the subclass on each call.
            CapacityLabel.Parameters.Text = Systems.Get<LocalizationSystem>().Text(_capacityLabelLocKey, Value, Capacity);
            CapacityLabel.contentInstance.UpdateData(CapacityLabel.Parameters);
            // The fill is the plain ratio: for example, 30 of 120 gives 0.25.
            CapacityProgressBar.As<ProgressBar_OLD>().SetValue(Value/Capacity);
        }
    }
}
