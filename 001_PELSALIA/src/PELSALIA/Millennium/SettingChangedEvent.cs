/*
 * Event carrying the Setting whose value changed; Set returns this so an instance can be refilled
 * and passed on in one expression.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class SettingChangedEvent : GameEvent
    {
        public Setting Changed { get; private set; }

        public SettingChangedEvent(Setting changed)
        {
            Changed = changed;
        }

        public SettingChangedEvent Set(Setting changed)
        {
            Changed = changed;
            return this;
        }
    }
}
