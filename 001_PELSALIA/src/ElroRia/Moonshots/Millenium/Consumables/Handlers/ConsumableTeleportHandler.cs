/*
 * Drives teleport consumables: maps each consumable to a teleport type through the TeleportWod
 * table loaded by SetGameConfig, starts teleports from the inventory or the world map, and shows
 * the arrival effect when a base position update arrives. The teleport itself is requested by
 * events, not performed here: UseTeleport announces the start, closes screens, hides the indicator
 * effect and then sends the teleport request. SetGameConfig must run before any lookup, since
 * _teleports is null until then.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Events;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Millenium.Scripts.WorldMap.Effects;
using ElroRia.Millenium.Scripts.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.WorldMap;

namespace ElroRia.Moonshots.Millenium.Consumables.Handlers
{
    public class ConsumableTeleportHandler : ConsumableHandler
    {
        #region Private members
        /// <summary>
        /// Keyed by TeleportWod.Id, which consumables reference through TargetContentWodId.
        /// </summary>
        private Dictionary<int, TeleportWod> _teleports;
        #endregion

        #region Public properties

        public float TeleportationDelay = 0.5f;

        public override ConsumableType Type { get { return ConsumableType.Teleport; } }

        #endregion

        #region ConsumableHandler implementation

        public override void UseConsumableFromInventory(int consumableId, int amount)
        {
            ActivateRandomTeleportFromInventory(consumableId);
        }

        #endregion

        #region Public methods
        public override void AddListeners()
        {
            EventsManager.AddListener<UpdatePlayerBasePositionEvent>(OnUpdatePlayerBasePositionEvent);
        }

        public override void RemoveListeners()
        {
            EventsManager.RemoveListener<UpdatePlayerBasePositionEvent>(OnUpdatePlayerBasePositionEvent);
        }

        public override void SetGameConfig(ConsumablesMetadata config)
        {
            // A new dictionary replaces the old one on each call; a repeated Id in TeleportTypes
            // makes Add throw.
            _teleports = new Dictionary<int, TeleportWod>(config.TeleportTypes.Length);
            for (int i = 0; i < config.TeleportTypes.Length; ++i)
            {
                var wod = config.TeleportTypes[i];
                _teleports.Add(wod.Id, wod);
            }
        }

        /// <summary>
        /// Two lookups: the consumable id to its ConsumableWod among teleport consumables, then its
        /// TargetContentWodId to a TeleportWod; a miss at either step yields TeleportType.None.
        /// </summary>
        public TeleportType GetTeleportType(int consumableId)
        {
            var consumables = ConsumablesSystem.GetConsumablesOfType(ConsumableType.Teleport);
            ConsumableWod consumable;
            if (consumables.TryGetValue(consumableId, out consumable))
            {
                var targetConsumableId = consumable.TargetContentWodId;
                return _teleports.ContainsKey(targetConsumableId) ? _teleports[targetConsumableId].TeleportType : TeleportType.None;
            }

            return TeleportType.None;
        }

        /// <summary>
        /// Returns the first teleport consumable, in list order, whose target maps to the given
        /// type, or null when none does.
        /// </summary>
        public ConsumableWod GetConsumableByTeleportType(TeleportType teleportType)
        {
            var consumableWods = ConsumablesSystem.GetConsumableListOfType(ConsumableType.Teleport);
            for (int i = 0; i < consumableWods.Count; i++)
            {
                var targetConsumableId = consumableWods[i].TargetContentWodId;
                if (_teleports.ContainsKey(targetConsumableId) && _teleports[targetConsumableId].TeleportType == teleportType)
                {
                    return consumableWods[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Only RandomTeleport consumables act from the inventory; other types do nothing here. The
        /// request carries fixed zero coordinates instead of a chosen target, then the game state
        /// switches to the world map.
        /// </summary>
        public void ActivateRandomTeleportFromInventory(int consumableId)
        {
            var type = GetTeleportType(consumableId);

            if (type == TeleportType.RandomTeleport)
            {
                EventsManager.SendEvent((CloseAllScreens)null);

                UseTeleport(consumableId, new WorldMapCoordinates(0, 0, 0));

                EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameStateEnum.WORLD_MAP));
            }
        }

        /// <summary>
        /// Requires some teleport consumable mapped to the given type; a null lookup result would
        /// throw on .Id.
        /// </summary>
        public void ActivateFromMap(TeleportType consumableType, WorldMapCoordinates worldMapCoordinates)
        {
            var teleportConsumableWod = GetConsumableByTeleportType(consumableType);

            UseTeleport(teleportConsumableWod.Id, worldMapCoordinates);
        }

        private void UseTeleport(int consumableId, WorldMapCoordinates worldMapCoordinates)
        {
            EventsManager.SendEvent(new PlayerBaseTeleportStartedEvent());

            EventsManager.SendEvent((CloseAllScreens)null);

            // Unity-object truthiness check: the indicator is hidden only when the world map has a
            // live effects manager.
            if (Systems.Get<WorldMapSystem>().EffectsManager)
            {
                Systems.Get<WorldMapSystem>().EffectsManager.HideEffect(WorldMapEffectType.TeleportIndicator);
            }
            EventsManager.SendEvent(new TeleportPlayerBaseEvent().Set(consumableId, worldMapCoordinates));
        }

        /// <summary>
        /// Shows the end-of-teleport effect at the new base coordinates, behind the same
        /// effects-manager check as UseTeleport.
        /// </summary>
        private void OnUpdatePlayerBasePositionEvent(UpdatePlayerBasePositionEvent eventData)
        {
            WorldMapCoordinates newCoordinates = eventData.NewPlayerBaseCoordinates;

            if (Systems.Get<WorldMapSystem>().EffectsManager)
            {
                Systems.Get<WorldMapSystem>().EffectsManager.ShowEffectUnique(WorldMapEffectType.TeleportFXEnd, newCoordinates);
            }
        }
        #endregion
    }
}
