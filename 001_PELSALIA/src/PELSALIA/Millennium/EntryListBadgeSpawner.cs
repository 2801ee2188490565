/*
 * Shows one badge per entry of an EntryList under the owner widget, rather than the base spawner's
 * single badge. Each config in _entryListBadgeConfigs is copied once per id and reports values
 * together with that id. The base OnValueChanged then spawns, updates or removes the badge under
 * the entry widget found for that id. Badges are kept in _badges by id, and this class does not
 * call the base OnInitialized or OnDispose.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class EntryListBadgeSpawner : BadgeSpawner
    {
        /// <summary>
        /// Found lazily under the owner and cleared in OnDispose, so it is looked up again after
        /// reinitialization.
        /// </summary>
        private EntryList _entryList;
        [SerializeField] private List<ListEntryBadgeConfigBase> _entryListBadgeConfigs = new List<ListEntryBadgeConfigBase>();
        /// <summary>
        /// Config copies keyed by each config's id.
        /// </summary>
        private Dictionary<int, ListEntryBadgeConfigBase> _entryListBadgeConfigInstances = new Dictionary<int, ListEntryBadgeConfigBase>();
        /// <summary>
        /// Spawned badge for each entry id.
        /// </summary>
        private Dictionary<int, Widget> _badges = new Dictionary<int, Widget>();
        
        protected override Transform GetTransformToAttach(int id = -1)
        {
            if (_entryList == null)
            {
                _entryList = WidgetOwner.GetComponentInChildren<EntryList>();
            }
            
            if (_entryList != null)
            {
                var entryBadgeWidget = _entryList.GetEntryWidgetById(id);
                // When no entry widget is returned, no badge is spawned for that id.
                if (entryBadgeWidget != null)
                {
                    return entryBadgeWidget.transform;
                }
            }
            return null;
        }

        private void OnValueChanged(int newValue, int id)
        {
            // customBadge stays null when nothing is saved for the id, which lets the base method
            // spawn one as long as the slot badge is also empty.
            _badges.TryGetValue(id, out var customBadge);
            OnValueChanged(newValue, id, customBadge);
        }
        
        public override void OnInitialized()
        {
            // Configs that share an id share one copy, and that copy then gets AddListeners and
            // Initialize once per list entry.
            for (int i = 0; i < _entryListBadgeConfigs.Count; i++)
            {
                if (!_entryListBadgeConfigInstances.ContainsKey(_entryListBadgeConfigs[i].GetId()))
                {
                    _entryListBadgeConfigInstances[_entryListBadgeConfigs[i].GetId()] =
                        Instantiate(_entryListBadgeConfigs[i]);
                }
                _entryListBadgeConfigInstances[_entryListBadgeConfigs[i].GetId()].AddListeners();
                // The two-argument OnValueChanged is passed, so each value arrives with its entry
                // id.
                _entryListBadgeConfigInstances[_entryListBadgeConfigs[i].GetId()].Initialize(WidgetOwner, OnValueChanged);
            }
        }

        public override void OnDispose()
        {
            this.Listeners().RemoveAll();
            
            for (int i = 0; i < _entryListBadgeConfigs.Count; i++)
            {
                if (_entryListBadgeConfigInstances.ContainsKey(_entryListBadgeConfigs[i].GetId()))
                {
                    _entryListBadgeConfigInstances[_entryListBadgeConfigs[i].GetId()].RemoveListeners();
                    // Disposes the badge for each config's id; the copies themselves stay until
                    // OnDestroy.
                    DisposeCustomBadge(_entryListBadgeConfigs[i].GetId());
                }
            }
            _entryList = null;
        }

        protected override void DisposeCustomBadge(int id = -1, bool playAnimation = false)
        {
            if (_badges.TryGetValue(id, out Widget badge))
            {
                // A destroyed badge is also removed from the dictionary, so SaveBadgeInstance can
                // record a new one for that id.
                if (badge != null)
                {
                    badge.Dispose();
                }
                _badges.Remove(id);
            }
        }
        
        protected override void SaveBadgeInstance(Widget customBadge, int id)
        {
            // The first live badge saved for an id is kept; later spawns for the same id are not
            // recorded while it still exists.
            if (!_badges.TryGetValue(id, out var existing) || existing == null)
            {
                _badges[id] = customBadge;
            }
        }

        private void OnDestroy()
        {
            // Copies are destroyed after OnDispose has removed their listeners. They are also
            // dropped from the dictionary so that OnInitialized would create fresh ones.
            OnDispose();
            
            for (int i = 0; i < _entryListBadgeConfigs.Count; i++)
            {
                if (_entryListBadgeConfigInstances.ContainsKey(_entryListBadgeConfigs[i].GetId()))
                {
                    Destroy(_entryListBadgeConfigInstances[_entryListBadgeConfigs[i].GetId()]);
                    _entryListBadgeConfigInstances.Remove(_entryListBadgeConfigs[i].GetId());
                }
            }
        }
    }
}
