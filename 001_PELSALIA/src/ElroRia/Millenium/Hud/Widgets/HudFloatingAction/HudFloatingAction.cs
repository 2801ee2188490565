/*
 * Fills twelve HUD button slots, six on the left and six on the right, in response to events, and
 * hides them by game state and by a right-side visibility flag. InitializeData maps each slot
 * value to its serialized slot content and then spawns the boost button. Create, update and remove
 * events reach SpawnButtonInSlot, UpdateButtonInSlot and RemoveButtonInSlot, each keyed by the
 * slot the config reports. A spawned instance is shown only when its requested flag is true and
 * the current game state is not in that slot's disallowed list. ButtonSlots must be filled before
 * any spawn, update or visibility call, because those calls index it directly.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Hud.Events;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Hud.Widgets.HudFloatingAction
{
    public class HudFloatingAction : Widget<WidgetParameters>
    {
        /// <summary>
        /// Most slots accept the default button widget, but LEFT1 takes an MtfFloatingButtonWidget,
        /// RIGHT5 an ActOfWarButtonWidget and RIGHT1 a ProgressButtonWidget.
        /// </summary>
        [SlotConstrain(typeof(DefaultButtonWidget))]
        [SerializeField] private DefaultButtonSlotContent LeftButton6;

        [SlotConstrain(typeof(DefaultButtonWidget))]
        [SerializeField] private DefaultButtonSlotContent LeftButton5;

        [SlotConstrain(typeof(DefaultButtonWidget))]
        [SerializeField] private DefaultButtonSlotContent LeftButton4;

        [SlotConstrain(typeof(DefaultButtonWidget))]
        [SerializeField] private DefaultButtonSlotContent LeftButton3;

        [SlotConstrain(typeof(DefaultButtonWidget))]
        [SerializeField] private DefaultButtonSlotContent LeftButton2;

        [SlotConstrain(typeof(MtfFloatingButtonWidget))]
        [SerializeField] private MtfButtonSlotContent LeftButton1;

        [SlotConstrain(typeof(DefaultButtonWidget))]
        [SerializeField] private DefaultButtonSlotContent RightButton6;

        [SlotConstrain(typeof(ActOfWarButtonWidget))]
        [SerializeField] private ActOfWarButtonSlotContent RightButton5;

        [SlotConstrain(typeof(DefaultButtonWidget))]
        [SerializeField] private DefaultButtonSlotContent RightButton4;

        [SlotConstrain(typeof(DefaultButtonWidget))]
        [SerializeField] private DefaultButtonSlotContent RightButton3;

        [SlotConstrain(typeof(DefaultButtonWidget))]
        [SerializeField] private DefaultButtonSlotContent RightButton2;

        [SlotConstrain(typeof(ProgressButtonWidget))]
        [SerializeField] private ProgressButtonSlotContent RightButton1;

        /// <summary>
        /// Code overwrites this config's Action and Icon, so an icon set in the inspector is
        /// replaced at initialization.
        /// </summary>
        [SerializeField] private FloatingActionButtonConfig boostButtonConfig;
        [SerializeField] private Sprite BoostIcon;
        [SerializeField] private Sprite PeaceShieldIcon;

        /// <summary>
        /// Entries list disallowed states per slot and also decide which slots
        /// SetVisibilityForGameState touches; a slot missing from this list is allowed in every
        /// state.
        /// </summary>
        [SerializeField] private List<AllowedGameStatesBySlot> _notAllowedGameStatesBySlot;

        /// <summary>
        /// Holds the state from the last GameStateChangedEvent; until one arrives it keeps the
        /// enum's default value.
        /// </summary>
        private GameStateEnum _currentGameState;

        /// <summary>
        /// Kept so that later state changes and spawns do not show right slots again after the
        /// right-side visibility event hid them.
        /// </summary>
        private bool _rightSlotsVisible = true;

        /// <summary>
        /// Filled once in InitializeData with Add, which throws if a slot key is added a second
        /// time.
        /// </summary>
        private Dictionary<HudFloatingActionSlot, ButtonSlotContentBase> ButtonSlots =
            new Dictionary<HudFloatingActionSlot, ButtonSlotContentBase>();

        protected override IPromise InitializeData()
        {
            ButtonSlots.Add(HudFloatingActionSlot.LEFT1, LeftButton1);
            ButtonSlots.Add(HudFloatingActionSlot.LEFT2, LeftButton2);
            ButtonSlots.Add(HudFloatingActionSlot.LEFT3, LeftButton3);
            ButtonSlots.Add(HudFloatingActionSlot.LEFT4, LeftButton4);
            ButtonSlots.Add(HudFloatingActionSlot.LEFT5, LeftButton5);
            ButtonSlots.Add(HudFloatingActionSlot.LEFT6, LeftButton6);

            ButtonSlots.Add(HudFloatingActionSlot.RIGHT1, RightButton1);
            ButtonSlots.Add(HudFloatingActionSlot.RIGHT2, RightButton2);
            ButtonSlots.Add(HudFloatingActionSlot.RIGHT3, RightButton3);
            ButtonSlots.Add(HudFloatingActionSlot.RIGHT4, RightButton4);
            ButtonSlots.Add(HudFloatingActionSlot.RIGHT5, RightButton5);
            ButtonSlots.Add(HudFloatingActionSlot.RIGHT6, RightButton6);

            // The icon follows peace-shield state: PeaceShieldIcon when shields are active,
            // otherwise BoostIcon; OnPeaceShieldUpdateEvent repeats this choice later.
            boostButtonConfig.ButtonParameters.Action = BoostScreenButtonPressed;
            boostButtonConfig.ButtonParameters.Icon = Systems.Get<ConsumablesSystem>().PeaceShields.IsActive
                ? PeaceShieldIcon
                : BoostIcon;

            // Initialization completes when the boost button has spawned into the slot its config
            // names.
            return SpawnButtonInSlot(boostButtonConfig);
        }

        public override void OnInitialized()
        {
            // Refreshes the Mtf helper and, only when the player has an alliance, updates the
            // floating help button before the base initialization runs.
            Systems.Get<MtfSystem>().Helper.Refresh();
            var playerAlliance = Systems.Get<AllianceSystem>().PlayerAlliance;
            if (playerAlliance != null)
            {
                Systems.Get<AllianceSystem>().AllianceHelpHandler.UpdateFloatingHelpButton(-1);
            }

            base.OnInitialized();
        }

        protected override void AddListeners()
        {
            // Handlers stay registered until RemoveListeners clears them all, so events reach this
            // widget only between those two calls.
            this.Listeners()
                .Add<CreateHudFloatingActionButtonEvent>(OnCreateHudFloatingActionButtonEvent)
                .Add<UpdateHudFloatingActionButtonEvent>(OnUpdateHudFloatingActionButtonEvent)
                .Add<RemoveHudFloatingActionButtonEvent>(OnRemoveHudFloatingActionButtonEvent)
                .Add<PeaceShieldUpdateEvent>(OnPeaceShieldUpdateEvent)
                .Add<GameStateChangedEvent>(OnGameStateChangedEvent)
                .Add<SetVisibleRightFloatingActionsEvent>(OnSetVisibleRightFloatingActionsEvent);

            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
            base.RemoveListeners();
        }

        private void OnSetVisibleRightFloatingActionsEvent(SetVisibleRightFloatingActionsEvent eventData)
        {
            // The flag is stored so later visibility passes keep it; a true value still cannot
            // show a slot whose current state is disallowed.
            _rightSlotsVisible = eventData.Visible;
            SetSlotVisible(HudFloatingActionSlot.RIGHT1, eventData.Visible);
            SetSlotVisible(HudFloatingActionSlot.RIGHT2, eventData.Visible);
            SetSlotVisible(HudFloatingActionSlot.RIGHT3, eventData.Visible);
            SetSlotVisible(HudFloatingActionSlot.RIGHT4, eventData.Visible);
            SetSlotVisible(HudFloatingActionSlot.RIGHT5, eventData.Visible);
            SetSlotVisible(HudFloatingActionSlot.RIGHT6, eventData.Visible);
        }

        private void BoostScreenButtonPressed()
        {
            // A press opens the boost screen by sending an OpenScreen event.
            EventsManager.SendEvent(new OpenScreen().Set("BoostScreen", null, -1));
        }

        private void OnGameStateChangedEvent(GameStateChangedEvent eventData)
        {
            _currentGameState = eventData.ActiveGameState;
            SetVisibilityForGameState();
        }

        private void OnCreateHudFloatingActionButtonEvent(
            CreateHudFloatingActionButtonEvent eventData)
        {
            // Spawning replaces whatever already occupies the config's slot.
            SpawnButtonInSlot(eventData.ButtonConfig);
        }

        private void OnUpdateHudFloatingActionButtonEvent(
            UpdateHudFloatingActionButtonEvent eventData)
        {
            UpdateButtonInSlot(eventData.ButtonConfig);
        }

        private void OnRemoveHudFloatingActionButtonEvent(
            RemoveHudFloatingActionButtonEvent eventData)
        {
            RemoveButtonInSlot(eventData.Slot);
        }

        private void OnPeaceShieldUpdateEvent(PeaceShieldUpdateEvent eventData)
        {
            boostButtonConfig.ButtonParameters.Icon = Systems.Get<ConsumablesSystem>().PeaceShields.IsActive
                ? PeaceShieldIcon
                : BoostIcon;
            // The boost button is normally already spawned, so it is updated in place; if its slot
            // has no widget, it is spawned again.
            UpdateButtonInSlot(boostButtonConfig);
        }

        /// <summary>
        /// Disposes the slot's current content, sets the new widget and parameters, and spawns
        /// them. Once the spawn resolves, visibility is recomputed so the new button follows the
        /// state table and the right-side flag. GetSlot must return a key in ButtonSlots, or the
        /// indexer throws KeyNotFoundException.
        /// </summary>
        private IPromise<Widget> SpawnButtonInSlot(FloatingActionButtonConfigBase buttonConfig)
        {
            ButtonSlots[buttonConfig.GetSlot()].Dispose();
            ButtonSlots[buttonConfig.GetSlot()].Content = buttonConfig.GetButtonWidget();
            ButtonSlots[buttonConfig.GetSlot()].Params = buttonConfig.GetButtonParameters();
            return SpawnContentInLayout(ButtonSlots[buttonConfig.GetSlot()],
                    ButtonSlots[buttonConfig.GetSlot()].Params)
                .Then(widget => { SetVisibilityForGameState(); });
        }

        /// <summary>
        /// Only slots listed in the state table are touched, and each is asked to be visible unless
        /// hidden through the right-side visibility event; CanBeVisible then hides it if the current
        /// state is disallowed.
        /// </summary>
        private void SetVisibilityForGameState()
        {
            for (var index = 0; index < _notAllowedGameStatesBySlot.Count; index++)
            {
                var slot = _notAllowedGameStatesBySlot[index].HudFloatingActionSlot;
                // Example: with _rightSlotsVisible false, RIGHT3 gets false and LEFT2 gets true,
                // and LEFT2 then shows only if the current state is not in its disallowed list.
                SetSlotVisible(slot, _rightSlotsVisible || !IsRightSlot(slot));
            }
        }

        private static bool IsRightSlot(HudFloatingActionSlot slot)
        {
            return slot == HudFloatingActionSlot.RIGHT1 || slot == HudFloatingActionSlot.RIGHT2 ||
                   slot == HudFloatingActionSlot.RIGHT3 || slot == HudFloatingActionSlot.RIGHT4 ||
                   slot == HudFloatingActionSlot.RIGHT5 || slot == HudFloatingActionSlot.RIGHT6;
        }

        private void UpdateButtonInSlot(FloatingActionButtonConfigBase buttonConfig)
        {
            ButtonSlotContentBase buttonSlot = null;
            // A slot that already holds a widget has its parameters updated in place; in any other
            // case the button is spawned from the config.
            ButtonSlots.TryGetValue(buttonConfig.GetSlot(), out buttonSlot);
            if (buttonSlot != null && buttonSlot.As<Widget>() != null)
            {
                buttonSlot.As<Widget>().UpdateData(buttonConfig.GetButtonParameters());
            }
            else
            {
                SpawnButtonInSlot(buttonConfig);
            }
        }

        private void RemoveButtonInSlot(HudFloatingActionSlot slot)
        {
            // Only the content is disposed; the slot entry stays in ButtonSlots, so a later create
            // or update event can fill it again.
            if (ButtonSlots.TryGetValue(slot, out var buttonSlot))
            {
                buttonSlot.Dispose();
            }
        }

        private bool CanBeVisible(HudFloatingActionSlot actionSlot)
        {
            // Find returns the first matching entry, so only the first entry counts when a slot is
            // listed twice; a slot with no entry is always allowed.
            var notAllowedState =
                _notAllowedGameStatesBySlot.Find(slot => slot.HudFloatingActionSlot == actionSlot);
            if (notAllowedState != null)
            {
                return !notAllowedState.NotAllowedGameStates.Contains(_currentGameState);
            }

            return true;
        }

        private void SetSlotVisible(HudFloatingActionSlot slot, bool visible = true)
        {
            // The slot must be a key in ButtonSlots. A slot with no spawned instance is skipped
            // without storing the request; SpawnButtonInSlot reapplies visibility afterwards, but
            // only for slots listed in the state table.
            var buttonSlot = ButtonSlots[slot];

            if (buttonSlot != null && buttonSlot.contentInstance != null)
            {
                buttonSlot.contentInstance.Visible = CanBeVisible(slot) && visible;
            }
        }
    }
}
