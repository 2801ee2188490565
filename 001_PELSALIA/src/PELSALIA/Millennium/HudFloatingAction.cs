/*
 * Runs a HUD widget whose floating action buttons sit in layout slots keyed by slot GUID strings.
 * On initialization it gathers the slot content behaviours on its GameObject into a dictionary,
 * sets the boost button's action and icon, captures each slot's Content transform and spawns the
 * boost button. Events then spawn or dispose slot widgets, switch the boost icon between beginner
 * boost, peace shield and plain boost, and recompute visibility from the shared _slotsVisible flag
 * combined with per-slot forbidden game states. When a world map info box opens or starts closing,
 * the listed slot and badge transforms are loaded into tweeners and a hide animation plays forward
 * or backward.
 */
using System;
using System.Collections.Generic;
using PELSALIA.Millennium.Hud;
using PELSALIA.MoonshotsShared;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Millenium.Alliance;
using ElroRia.Millennium.Buffs;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Millenium.WorldMap.Widgets.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Lists the game states in which the slot with SlotGuid must be hidden; slots without an entry
    /// are never hidden by game state.
    /// </summary>
    [Serializable]
    public class AllowedGameStatesBySlot
    {
        public ScriptableGuid SlotGuid;
        public List<GameStateEnum> NotAllowedGameStates = new List<GameStateEnum>();
    }

    /// <summary>
    /// Groups the slots and badge spawners whose transforms are moved by Tweener and
    /// BadgeSpawnerTweener while a world map info box is open.
    /// </summary>
    [Serializable]
    public class HideOnWorldmapInfoBox
    {
        public RectTransformsPositionTweener Tweener;
        public RectTransformsPositionTweener BadgeSpawnerTweener;
        public List<ScriptableGuid> SlotsGuids = new List<ScriptableGuid>();
        public List<BadgeSpawner> BadgeSpawners = new List<BadgeSpawner>();
    }

    public class HudFloatingAction : Widget<WidgetParameters>
    {
        [SerializeField]
        private HudFloatingActionSlotContentBehaviour _boostButtonSlotContentBehaviour;

        [SerializeField]
        private Sprite BoostIcon;
        [SerializeField]
        private Sprite PeaceShieldIcon;
        [SerializeField]
        private Sprite NewbieBoostIcon;

        [SerializeField]
        private List<AllowedGameStatesBySlot> _notAllowedGameStatesBySlot;

        [SerializeField]
        private PlayableGroup _hideOnWorldMapAnimation;

        [SerializeField]
        protected List<HideOnWorldmapInfoBox> _hideWhenWorldmapInfoBoxOpen = new List<HideOnWorldmapInfoBox>();

        /// <summary>
        /// Maps a slot GUID to the RectTransform of that slot's Content, captured in
        /// SaveInitialRectTransform; ResetRectTransform copies layout values from it onto the
        /// spawned instance.
        /// </summary>
        [SerializeField]
        private Dictionary<string, RectTransform> _cachedWidgetRectTransform = new Dictionary<string, RectTransform>();

        [SerializeField]
        private ScriptableGuid _boostExtensionSlot;

        [SerializeField]
        private ScriptableGuid _boostSlot;

        /// <summary>
        /// Holds the enum default until the first GameStateChangedEvent arrives; CanBeVisible reads
        /// it.
        /// </summary>
        private GameStateEnum _currentGameState;

        /// <summary>
        /// Visibility requested through SetVisibleRightFloatingActionsEvent, starting true; every
        /// visibility update ANDs it with the game-state rule.
        /// </summary>
        private bool _slotsVisible = true;

        private Dictionary<string, HudFloatingActionSlotContentBehaviour> _slotContentBehaviours;

        protected override IPromise InitializeData()
        {
            var listOfBehaviours = GetComponents<HudFloatingActionSlotContentBehaviour>();
            _slotContentBehaviours = new Dictionary<string, HudFloatingActionSlotContentBehaviour>(listOfBehaviours.Length);
            for (int i = 0; i < listOfBehaviours.Length; i++)
            {
                var behaviour = listOfBehaviours[i];
                // The dictionary is keyed by SlotGuid.Guid, so if two components share a GUID, the
                // later one in GetComponents order replaces the earlier one.
                _slotContentBehaviours[behaviour.SlotGuid.Guid] = behaviour;
            }

            var behaviorBoostWidgetIcon = _boostButtonSlotContentBehaviour;
            // The boost button's action and icon are set on its parameters before spawning, so the
            // first spawn already shows the right icon. The beginner boost takes precedence over
            // the shield state.
            var behaviorBoostWidgetModel = behaviorBoostWidgetIcon.SlotParameters as FloatingActionButtonDefaultParameters;
            if (behaviorBoostWidgetModel != null)
            {
                behaviorBoostWidgetModel.Action = BoostScreenButtonPressed;
                behaviorBoostWidgetModel.Icon = Systems.Get<MillenniumBuffsSystem>().HasBeginnersBoost() ?
                    NewbieBoostIcon
                    : IsPeaceShieldAcitve ?
                        PeaceShieldIcon
                        : BoostIcon;
            }

            SaveInitialRectTransform();

            // Only the boost button is spawned here; other slots appear through
            // SpawnHudFloatingActionWidgetEvent. The spawned widget is tagged with its slot GUID.
            return SpawnContentInLayout(behaviorBoostWidgetIcon.GetSlotContent(), behaviorBoostWidgetIcon.Parameters)
                .Then(widget => { ((IHudFloatingActionWidget)widget).SlotGuid = _boostButtonSlotContentBehaviour.SlotGuid.Guid; });
        }

        public override void OnInitialized()
        {
            // The floating help button is refreshed only when the player has an alliance, and this
            // runs before the base initialization finishes.
            if (Systems.Get<AllianceSystem>().PlayerAlliance != null)
            {
                Systems.Get<AllianceSystem>().AllianceHelpHandler.UpdateFloatingHelpButton(-1);
            }

            base.OnInitialized();
        }

        protected override void AddListeners()
        {
            this.Listeners()
                .Add<SpawnHudFloatingActionWidgetEvent>(OnSpawnHudFloatingActionWidgetEvent)
                .Add<DisposeHudFloatingActionWidgetEvent>(OnDisposeHudFloatingActionWidgetEvent)
                .Add<PeaceShieldUpdateEvent>(OnPeaceShieldUpdateEvent)
                .Add<BeginnersBoostActivatedEvent>(OnBeginnersBoostActivatedEvent)
                .Add<BeginnersBoostDeactivatedEvent>(OnBeginnersBoostDeactivatedEvent)
                .Add<GameStateChangedEvent>(OnGameStateChangedEvent)
                .Add<InfoBoxSpawnEvent>(OnInfoBoxSpawnEvent)
                .Add<InfoBoxStartedClosingEvent>(OnInfoBoxStartedClosingEvent)
                .Add<SetVisibleRightFloatingActionsEvent>(OnSetVisibleRightFloatingActionsEvent);

            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
            base.RemoveListeners();
        }

        /// <summary>
        /// Looks the handler up on every read, so each icon choice sees the current shield state.
        /// </summary>
        private bool IsPeaceShieldAcitve => Systems.Get<ConsumablesSystem>().GetHandler<ConsumablePeaceShieldHandler>().IsActive;

        private void SaveInitialRectTransform()
        {
            if (_boostButtonSlotContentBehaviour != null)
            {
                foreach (var behaviour in _slotContentBehaviours.Values)
                {
                    var slotContent = behaviour.GetSlotContent();
                    if (behaviour.SlotGuid != null && slotContent.Content != null)
                    {
                        _cachedWidgetRectTransform[behaviour.SlotGuid.Guid] =
                            (RectTransform)slotContent.Content.gameObject.transform;
                    }
                }
            }
        }

        private void OnSetVisibleRightFloatingActionsEvent(SetVisibleRightFloatingActionsEvent eventData)
        {
            // The flag is stored before the loop so that later spawns and game state changes reuse
            // it. SetSlotVisible still applies the game-state rule, so Visible true does not show
            // a slot forbidden in the current state.
            _slotsVisible = eventData.Visible;
            foreach (var hudFloatingActionSlotContentBehaviour in _slotContentBehaviours.Values)
            {
                SetSlotVisible(hudFloatingActionSlotContentBehaviour.SlotGuid.Guid, eventData.Visible);
            }
        }

        private void BoostScreenButtonPressed()
        {
            Systems.Get<MillenniumBuffsSystem>().OpenBoostScreen();
        }

        private void OnGameStateChangedEvent(GameStateChangedEvent eventData)
        {
            // The state is stored first because SetVisibilityForGameState reads it through
            // CanBeVisible.
            _currentGameState = eventData.ActiveGameState;
            SetVisibilityForGameState();
        }

        private void OnSpawnHudFloatingActionWidgetEvent(SpawnHudFloatingActionWidgetEvent eventData)
        {
            // An event for a GUID with no behaviour is ignored.
            _slotContentBehaviours.TryGetValue(eventData.SlotGuid, out var behaviour);
            if (behaviour != null)
            {
                var slotContent = behaviour.GetSlotContent();
                // The old widget is disposed before respawning. Content is replaced only when the
                // event carries a prefab; otherwise the previous Content spawns again.
                slotContent.Dispose();

                if (eventData.Prefab != null)
                {
                    slotContent.Content = eventData.Prefab;
                }

                // Event parameters take priority over the behaviour's own. After spawning, the
                // current _slotsVisible flag is applied so that a new widget stays hidden while
                // slots are hidden.
                SpawnContentInLayout(slotContent, eventData.Parameters != null ? eventData.Parameters : behaviour.Parameters)
                    .Then(widget => { ((IHudFloatingActionWidget)widget).SlotGuid = eventData.SlotGuid; })
                    .Then(() => { SetSlotVisible(eventData.SlotGuid, _slotsVisible); });
            }
        }

        private void OnDisposeHudFloatingActionWidgetEvent(DisposeHudFloatingActionWidgetEvent eventData)
        {
            var slotContent = GetSlotContent(eventData.SlotGuid);
            if (slotContent != null)
            {
                // Layout values are restored before disposal, while contentInstance is still set.
                ResetRectTransform(slotContent, eventData.SlotGuid);
                slotContent.Dispose();
            }
        }

        private SlotContent GetSlotContent(string slotGuid)
        {
            // Returns null for a GUID that has no behaviour.
            SlotContent slotContent = null;
            _slotContentBehaviours.TryGetValue(slotGuid, out var behaviour);
            if (behaviour != null)
            {
                slotContent = behaviour.GetSlotContent();
            }

            return slotContent;
        }

        private void OnPeaceShieldUpdateEvent(PeaceShieldUpdateEvent eventData)
        {
            // Changing the icon on the parameters object means later spawns and the UpdateData
            // call below both use it. The same precedence applies as at initialization: beginner
            // boost, then shield, then plain boost.
            var param = _boostButtonSlotContentBehaviour.SlotParameters as FloatingActionButtonDefaultParameters;
            if (param != null)
            {
                // toggle ps/nps icon
                param.Icon = Systems.Get<MillenniumBuffsSystem>().HasBeginnersBoost() ?
                    NewbieBoostIcon
                    : IsPeaceShieldAcitve ?
                        PeaceShieldIcon
                        : BoostIcon;
            }

            _boostButtonSlotContentBehaviour.As<HudFloatingActionButtonDefault>().UpdateData(_boostButtonSlotContentBehaviour.Parameters);
        }

        private void OnInfoBoxSpawnEvent(InfoBoxSpawnEvent eventData)
        {
            // Tweener targets are rebuilt on each event because slot widgets may have been
            // respawned since the last one. A running play is stopped so the new direction starts
            // cleanly.
            SetHideOnWorldmapAnimationRect();
            if (_hideOnWorldMapAnimation.IsPlaying)
            {
                _hideOnWorldMapAnimation.Stop();
            }

            _hideOnWorldMapAnimation.Play();
        }

        private void OnInfoBoxStartedClosingEvent(InfoBoxStartedClosingEvent eventData)
        {
            SetHideOnWorldmapAnimationRect();
            if (_hideOnWorldMapAnimation.IsPlaying)
            {
                _hideOnWorldMapAnimation.Stop();
            }

            // Plays the hide animation in reverse, bringing the slots back as the info box closes.
            _hideOnWorldMapAnimation.PlayBackward();
        }

        private void OnBeginnersBoostActivatedEvent(BeginnersBoostActivatedEvent eventData)
        {
            // Sets the icon directly on the spawned button.
            _boostButtonSlotContentBehaviour.As<HudFloatingActionButtonDefault>().SetIcon(NewbieBoostIcon);
        }

        private void OnBeginnersBoostDeactivatedEvent(BeginnersBoostDeactivatedEvent eventData)
        {
            // When the beginner boost ends, the icon falls back to the shield icon if a shield is
            // active, otherwise to the plain boost icon.
            _boostButtonSlotContentBehaviour.As<HudFloatingActionButtonDefault>().SetIcon(IsPeaceShieldAcitve ? PeaceShieldIcon : BoostIcon);
        }

        private void SetVisibilityForGameState()
        {
            // Only slots listed in the config are re-evaluated. Others keep their current
            // visibility; a hide sent through the visibility event stays.
            for (var i = 0; i < _notAllowedGameStatesBySlot.Count; i++)
            {
                SetSlotVisible(_notAllowedGameStatesBySlot[i].SlotGuid.Guid, _slotsVisible);
            }
        }

        private bool CanBeVisible(string slotGuid)
        {
            // A slot with no config entry can always be shown. With an entry, it is hidden exactly
            // when the current game state is in its NotAllowedGameStates list.
            var notAllowedGameStateBySlot = _notAllowedGameStatesBySlot.Find(slot => slot.SlotGuid.Guid == slotGuid);
            if (notAllowedGameStateBySlot != null)
            {
                return !notAllowedGameStateBySlot.NotAllowedGameStates.Contains(_currentGameState);
            }

            return true;
        }

        private void SetSlotVisible(string slotGuid, bool visible = true)
        {
            var slotContent = GetSlotContent(slotGuid);
            // Nothing happens until the slot has a spawned instance.
            if (slotContent != null && slotContent.contentInstance != null)
            {
                // For example, with visible true and the current state in the slot's forbidden
                // list, finalVisible is false, so the widget is hidden and its layout slot object
                // is deactivated.
                var finalVisible = visible && CanBeVisible(slotGuid);
                slotContent.contentInstance.Visible = finalVisible;
                _layoutInstance.GetSlot(slotContent).gameObject.SetActive(finalVisible);
            }
        }

        private void ResetRectTransform(SlotContent slotContent, string slotGuid)
        {
            // Skipped when there is no instance or no cached transform for the GUID.
            if (slotContent != null && slotContent.contentInstance != null && _cachedWidgetRectTransform.TryGetValue(slotGuid, out var rectCopy))
            {
                var rectTransformCopy = (RectTransform)slotContent.contentInstance.gameObject.transform;
                // Anchors and pivot are copied before anchoredPosition and sizeDelta, because
                // those two values are measured relative to the anchors and pivot.
                rectTransformCopy.anchorMax = rectCopy.anchorMax;
                rectTransformCopy.anchorMin = rectCopy.anchorMin;
                rectTransformCopy.pivot = rectCopy.pivot;
                rectTransformCopy.anchoredPosition = rectCopy.anchoredPosition;
                rectTransformCopy.sizeDelta = rectCopy.sizeDelta;
            }
        }

        private void SetHideOnWorldmapAnimationRect()
        {
            for (int i = 0; i < _hideWhenWorldmapInfoBoxOpen.Count; i++)
            {
                // Clearing first keeps transforms from earlier calls from piling up in the
                // tweener.
                _hideWhenWorldmapInfoBoxOpen[i].Tweener.ClearRectTransforms();
                for (int j = 0; j < _hideWhenWorldmapInfoBoxOpen[i].SlotsGuids.Count; j++)
                {
                    var slotContent = GetSlotContent(_hideWhenWorldmapInfoBoxOpen[i].SlotsGuids[j].Guid);
                    if (slotContent != null && slotContent.contentInstance != null)
                    {
                        _hideWhenWorldmapInfoBoxOpen[i].Tweener.AddRectTransform((RectTransform)slotContent.contentInstance.gameObject.transform);
                    }
                }

                // The badge tweener is optional, and badges that return no transform are skipped.
                if (_hideWhenWorldmapInfoBoxOpen[i].BadgeSpawnerTweener != null)
                {
                    _hideWhenWorldmapInfoBoxOpen[i].BadgeSpawnerTweener.ClearRectTransforms();
                    for (int j = 0; j < _hideWhenWorldmapInfoBoxOpen[i].BadgeSpawners.Count; j++)
                    {
                        var badge = _hideWhenWorldmapInfoBoxOpen[i].BadgeSpawners[j].GetBadgeRectTransform();
                        if (badge != null)
                        {
                            _hideWhenWorldmapInfoBoxOpen[i].BadgeSpawnerTweener.AddRectTransform(badge);
                        }
                    }
                }
            }
        }

        public override void Dispose()
        {
            // Stops the hide tween before each slot instance's layout is restored, then the base
            // disposal runs.
            _hideOnWorldMapAnimation.Stop();
            foreach (var slotContentBehaviour in _slotContentBehaviours.Values)
            {
                ResetRectTransform(slotContentBehaviour.GetSlotContent(), slotContentBehaviour.SlotGuid.Guid);
            }

            base.Dispose();
        }

        public HudFloatingActionButtonDefault GetPeaceShieldWidget()
        {
            // Prefers the boost extension slot whenever it has a spawned widget. Otherwise it
            // returns the boost slot widget only while a peace shield is active, and null in every
            // other case.
            var content = GetSlotContent(_boostExtensionSlot.Guid);

            if (content != null && content.contentInstance != null)
            {
                return content.As<HudFloatingActionButtonDefault>();
            }

            content = GetSlotContent(_boostSlot.Guid);
            if (IsPeaceShieldAcitve && content != null && content.contentInstance != null)
            {
                return content.As<HudFloatingActionButtonDefault>();
            }

            return null;
        }
    }
}
