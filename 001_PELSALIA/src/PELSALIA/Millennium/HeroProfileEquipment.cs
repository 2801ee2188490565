/*
 * Fills the hero profile's equipment slots for either the local player or another player. Awake
 * indexes the slot entries by equipment slot id. UpdateComponentsParameters first resets every
 * entry, then overlays each equipped item onto the entry for its slot, and UpdateComponentsData
 * pushes the result into the spawned entries. These two steps run both when the parameters change
 * and when a HeroEquipmentUpdatedEvent arrives. On the own profile, a click opens the equipment
 * inventory list for that slot. On another player's profile, a click opens the item's blueprint
 * detail, offered only when the viewer has unlocked that blueprint.
 */
using System;
using System.Collections.Generic;
using PELSALIA.Millennium.Crafting;
using PELSALIA.Millennium.Crafting.Events;
using PELSALIA.Millennium.Crafting.Metadata;
using PELSALIA.Millennium.Crafting.Widgets.Elements;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    public class HeroProfileEquipment : Widget<HeroProfileEquipmentParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(HeroEquipmentEntry))]
        protected List<HeroEquipmentEntrySlotContent> Equipment;

        [SerializeField]
        protected AssetReference CraftingEquipmentInventoryListScreen;
        
        [SerializeField]
        protected AssetReference CraftingEquipmentBlueprintDetailScreen;
        
        [SerializeField]
        [NotNull]
        private CraftingMetadata _craftingMetadata;

        private CraftingSystem _craftingSystem;

        /// <summary>
        /// Fetched from Systems on first use and cached afterwards.
        /// </summary>
        private CraftingSystem CraftingSystem
        {
            get
            {
                if (_craftingSystem == null)
                {
                    _craftingSystem = Systems.Get<CraftingSystem>();
                }

                return _craftingSystem;
            }
        }

        private Dictionary<int, HeroEquipmentEntrySlotContent> _slots = new Dictionary<int, HeroEquipmentEntrySlotContent>();

        protected override void Awake()
        {
            for (int i = 0; i < Equipment.Count; i++)
            {
                // Entries without an equipment slot are left out of the lookup. If two entries
                // share an id, the later one wins.
                if (Equipment[i].Parameters.EquipmentSlot != null)
                {
                    _slots[Equipment[i].Parameters.EquipmentSlot.Id] = Equipment[i];
                }
            }

            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            UpdateComponentsParameters();

            // Parameters are computed before spawning, so the entries start out showing the
            // current equipment.
            return Promise.All(
                SpawnContentInLayout(Equipment, content => content.Parameters)
            );
        }

        protected override IPromise OnDataChanged()
        {
            UpdateComponentsParameters();
            UpdateComponentsData();

            return base.OnDataChanged();
        }

        protected override void AddListeners()
        {
            this.Listeners()
                .Add<HeroEquipmentUpdatedEvent>(OnHeroEquipmentUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            // Removes every listener registered through this.Listeners(), including the equipment
            // update handler.
            this.Listeners().RemoveAll();
        }

        private void UpdateComponentsParameters()
        {
            // Profile ownership is decided by comparing the shown player id with the logged-in
            // account's id.
            var isOwnProfile = Model.PlayerId == Systems.Get<AccountSystem>().PlayerId;
            
            for (int i = 0; i < Equipment.Count; i++)
            {
                Equipment[i].Parameters.LevelWodId = 0;
                // Sets the baseline before equipped items are overlaid. Quality is 1 only for
                // unlocked entries on the own profile and 0 otherwise. Other players' entries get
                // no click action until an equipped item sets one.
                Equipment[i].Parameters.Quality = (Equipment[i].Parameters.Locked || !isOwnProfile) ? 0 : 1;
                Equipment[i].Parameters.Action = isOwnProfile ? OnOwnHeroEquipmentEntryClick : null;
            }

            if (isOwnProfile)
            {
                var ownedEquipment = CraftingSystem.GetPlayerOwnedAndEquippedEquipment();
                // A null list from the crafting system is treated as no equipment.
                for (int i = 0; ownedEquipment != null && i < ownedEquipment.Count; i++)
                {
                    AddEquipment(ownedEquipment[i].EquipmentSpec,true);
                }
            }
            else if (Model.PlayerProfileData != null && Model.PlayerProfileData.EquippedEquipment != null)
            {
                for (int i = 0; i < Model.PlayerProfileData.EquippedEquipment.Count; i++)
                {
                    AddEquipment(Model.PlayerProfileData.EquippedEquipment[i], false);
                }
            }
        }

        private void AddEquipment(Com.Elroria.Millennium.Protobuf.Equipment.EquipmentSpec equipmentSpec, 
            bool ownProfile)
        {
            // Resolves the level id to its characteristic, whose EquipmentSlotWodId selects the
            // entry to update. Items whose slot has no entry are ignored.
            var level = CraftingSystem.GetEquipmentById(equipmentSpec.LevelWodId);
            var characteristic = CraftingSystem.GetEquipmentCharacteristicById(level.CharacteristicWodId);

            HeroEquipmentEntrySlotContent slot = null;
            
            if (_slots.TryGetValue(characteristic.EquipmentSlotWodId, out slot))
            {
                slot.Parameters.LevelWodId = equipmentSpec.LevelWodId;
                slot.Parameters.Quality = equipmentSpec.Quality;

                if (ownProfile)
                {
                    slot.Parameters.Action = OnOwnHeroEquipmentEntryClick;
                }
                else
                {
                    // Another player's item is clickable only if the viewer has fulfilled the
                    // requirements of its blueprint.
                    slot.Parameters.Action = IsBlueprintUnlocked(level.CharacteristicWodId) ? OnOtherHeroEquipmentEntryClick : null;
                }
            }
        }

        private bool IsBlueprintUnlocked(int characteristicWodId)
        {
            // Checks only the first blueprint with a matching characteristic. If none matches, the
            // blueprint counts as locked.
            for (int i = 0; i < _craftingMetadata.CraftingEquipmentBlueprints.Length; i++)
            {
                var blueprintWod = _craftingMetadata.CraftingEquipmentBlueprints[i];
                if (blueprintWod.EquipmentCharacteristicWodId == characteristicWodId)
                {
                    return CraftingSystem.AreRequirementsFulfilled(blueprintWod.Requirements);
                }
            }
            
            return false;
        }

        private void UpdateComponentsData()
        {
            for (int i = 0; i < Equipment.Count; i++)
            {
                // Pushes the recomputed parameters into each spawned entry. On first display,
                // InitializeData instead spawns the entries with these parameters already set.
                Equipment[i].As<HeroEquipmentEntry>().UpdateData(Equipment[i].Parameters);
            }
        }

        private void OnOwnHeroEquipmentEntryClick(HeroEquipmentEntryParameters parameters)
        {
            // The inventory list opens preselected on the clicked slot and on the item currently
            // equipped there.
            var selectedEquipmentId = CraftingSystem.GetPlayerEquippedEquipmentIdBySlot(parameters.EquipmentSlot.Id);

            EventsManager.SendEvent(
                    new OpenScreen().Set(CraftingEquipmentInventoryListScreen.AssetName,
                        new CraftingEquipmentListScreenParameters()
                        {
                            SelectedSlotWodId = parameters.EquipmentSlot.Id,
                            SelectedItemId = selectedEquipmentId
                        },
                        -1));
        }
        
        private void OnOtherHeroEquipmentEntryClick(HeroEquipmentEntryParameters parameters)
        {
            // Uses the clicked entry's level id, which AddEquipment set from the other player's
            // item.
            EventsManager.SendEvent(
                    new OpenScreen().Set(CraftingEquipmentBlueprintDetailScreen.AssetName,
                        new CraftingEquipmentBlueprintDetailScreenParameters()
                        {
                            EquipmentLevelId = parameters.LevelWodId
                        },
                        -1));
        }

        private void OnHeroEquipmentUpdatedEvent(HeroEquipmentUpdatedEvent eventData)
        {
            UpdateComponentsParameters();
            UpdateComponentsData();
        }
    }

    public class HeroProfileEquipmentParameters : WidgetParameters
    {
        public long PlayerId { get; private set; }
        public PlayerProfileData PlayerProfileData { get; private set; }
        
        
        /// <summary>
        /// PlayerProfileData defaults to null and is read only for profiles other than the
        /// logged-in player's.
        /// </summary>
        public HeroProfileEquipmentParameters Set(long playerId, PlayerProfileData playerProfileData = null)
        {
            PlayerId = playerId;
            PlayerProfileData = playerProfileData;
            return this;
        }
    }
}
