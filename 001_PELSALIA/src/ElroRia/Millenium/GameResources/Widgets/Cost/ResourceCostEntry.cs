/*
 * Shows one line of a cost: the amount, formatted by the localization system, and an icon from the
 * wod handler that knows the resource id. InitializeData and OnDataChanged both rebuild the amount
 * text and call SpawnIcon. SpawnIcon disposes of any icon it spawned before, so a model change
 * does not leave two icons.
 */
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium.WodIdInfo;
using UnityEngine;

namespace ElroRia.Millenium.GameResources.Widgets.Cost
{
    /// <summary>
    /// One resource of a cost: the resource's icon and the amount asked.
    /// </summary>
    public class ResourceCostEntry : ListEntry<ResourceCostEntryParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _amount;

        [SerializeField]
        private SlotContent _icon;

        protected override IPromise InitializeData()
        {
            _amount.Parameters.Text = Systems.Get<LocalizationSystem>().Number(Model.Amount);
            return Promise.All(base.InitializeData(),
                SpawnContentInLayout(_amount, _amount.Parameters),
                SpawnIcon());
        }

        protected override IPromise OnDataChanged()
        {
            _amount.Parameters.Text = Systems.Get<LocalizationSystem>().Number(Model.Amount);
            // The label already exists from InitializeData, so its data is updated in place rather
            // than spawned again.
            _amount.As<LabelWidget>().UpdateData(_amount.Parameters);
            return Promise.All(SpawnIcon(), base.OnDataChanged());
        }

        /// <summary>
        /// Ids that no wod handler knows show no icon.
        /// </summary>
        private IPromise SpawnIcon()
        {
            // Runs on every data change; without the dispose each change would add another icon to
            // the layout.
            if (_icon.As<Widget>() != null)
            {
                _icon.Dispose();
            }
            IItemWodHandler handler = Systems.Get<WodIdInfoProvider>().GetHandler(Model.ResourceId);
            if (handler == null)
            {
                return Promise.Resolved();
            }
            // The parameters are taken from the model's id before the prefab loads asynchronously.
            object iconParameters = handler.GetIconWidgetParameters(Model.ResourceId, null);
            // The spawn's own promise is not chained, so the returned promise completes when the
            // prefab has loaded, not when the icon has been spawned.
            return handler.GetIconWidget().Then(prefab =>
            {
                _icon.Content = prefab;
                SpawnContentInLayout(_icon, iconParameters);
            });
        }
    }

    public class ResourceCostEntryParameters : IWidgetModel
    {
        public int ResourceId;
        public long Amount;

        /// <summary>
        /// Returns this so an entry can be built and filled in one expression, as FillEntries does.
        /// </summary>
        public ResourceCostEntryParameters Set(int resourceId, long amount)
        {
            ResourceId = resourceId;
            Amount = amount;
            return this;
        }
    }
}
