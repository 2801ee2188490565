/*
 * Model pairing an item id with an int callback. The parameterless constructor gives id 0 and a
 * no-op action, so Action can be invoked without a null check.
 */
namespace ElroRia.Moonshots.Shared
{
    using System;

    public class ItemAndActionParameters : IWidgetModel
    {
        public ItemAndActionParameters(int itemId, Action<int> action)
        {
            ItemId = itemId;
            Action = action;
        }

        public ItemAndActionParameters()
        {
            ItemId = 0;
            Action = a => { };
        }

        public int ItemId;
        public Action<int> Action;
    }
}
