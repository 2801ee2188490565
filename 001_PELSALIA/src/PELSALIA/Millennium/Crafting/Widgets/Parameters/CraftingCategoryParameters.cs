/*
 * Parameters for one crafting category entry, extending progress-category entry data with an icon,
 * a progress check, a navigation action, a lock state and a category type.
 */
namespace PELSALIA.Millennium.Crafting.Widgets.Parameters
{
    using System;
    using ElroRia.Millenium.UI.Widgets.Entries;
    using UnityEngine;

    public class CraftingCategoryParameters : ProgressCategoryEntryParameters
    {
        public string Icon = string.Empty;
        public Func<bool> ProgressFunc;
        public Action GoToAction { get; set; }
        public bool IsLocked;
        public string LockedText;
        public CraftingCategoryType Category;
        
        /// <summary>
        /// Fluent setter that fills base and own fields in one call and returns the same instance;
        /// Icon, ProgressFunc, LockedText and GoToAction are left as they were, and categoryId
        /// defaults to -1.
        /// </summary>
        public CraftingCategoryParameters Set(CraftingCategoryType categoryType, string taskQueue, string sectionLocKey, Action<int> onEntrySelected,
            int categoryId = -1, bool isLocked = false)
        {
            QueueTaskType = taskQueue;
            CategoryNameId = sectionLocKey;
            OnEntrySelected = onEntrySelected;
            CategoryId = categoryId;
            IsLocked = isLocked;
            Category = categoryType;
            return this;
        }
    }
}
