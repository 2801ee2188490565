/*
 * Badge base for list entries that computes one value and sends it to a plain callback. It also
 * sends it to an entry callback together with the entry's id, which defaults to the serialized
 * EntryId.
 */
using System;
using UnityEngine;
using ElroRia.Millenium.Alliance.Widgets;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public abstract class ListEntryBadgeConfigBase : BadgeConfigBase
    {
        [SerializeField] protected WodIdAsset EntryId = default;

        protected Action<int, int> OnCheckForEntryChanges;

        public override void CheckForChanges()
        {
            var badgeValue = GetBadgeValue();
            OnCheckForChanges?.Invoke(badgeValue);
            OnCheckForEntryChanges?.Invoke(badgeValue, GetId());
        }

        protected abstract int GetBadgeValue();

        public virtual int GetId()
        {
            return EntryId.Id;
        }

        /// <summary>
        /// Sets only the entry callback. RemoveListeners clears the plain callback but leaves this
        /// one in place.
        /// </summary>
        public void Initialize(Widget widgetOwner, Action<int, int> onCheckForEntryChanges)
        {
            WidgetOwner = widgetOwner;
            OnCheckForEntryChanges = onCheckForEntryChanges;
            CheckForChanges();
        }
    }
}
