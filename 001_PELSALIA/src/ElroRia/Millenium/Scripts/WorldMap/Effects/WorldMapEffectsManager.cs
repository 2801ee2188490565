/*
 * Spawns pooled world map effect prefabs at map positions and tracks the live instances so they
 * can be recycled later. Awake maps each effect type to its serialized asset reference, registers
 * this component with the world map system and hands the teleport delay to the consumable teleport
 * handler. A show call loads the prefab asynchronously and places a pooled instance. The instance
 * is then filed either under its effect type, one at a time, or under a caller-chosen id.
 * HideEffect and OnDestroy return filed instances to the pool.
 */
using PELSALIA.Millennium;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.WorldMap.Effects
{
    public class WorldMapEffectsManager : MoonshotsMonoBehaviour
    {
        #region WorldMap Effect References

        [SerializeField] private AssetReference _playerBaseTeleportIndicator;
        [SerializeField] private AssetReference _playerBaseTeleportFXEnd;
        [SerializeField] private AssetReference _playerBasePeaceShield;
        [SerializeField] private AssetReference _playerBaseSmoke;
        [SerializeField] private AssetReference _playerBaseFire;

        /// <summary>
        /// Copied once into the teleport handler in Awake, so changing it later at runtime does not
        /// reach the handler.
        /// </summary>
        [SerializeField] private float _teleportationDelay = 2.5f;

        #endregion

        /// <summary>
        /// Filled only in Awake; ShowEffect rejects any effect type that is missing here.
        /// </summary>
        private readonly Dictionary<WorldMapEffectType, AssetReference> _managedEffects = new Dictionary<WorldMapEffectType, AssetReference>();
        /// <summary>
        /// Holds at most one live instance per effect type; each unique show recycles the previous
        /// instance of that type.
        /// </summary>
        private readonly Dictionary<WorldMapEffectType, GameObject> _uniqueInstances = new Dictionary<WorldMapEffectType, GameObject>();
        /// <summary>
        /// Live instances keyed by caller id, so one effect type can have several instances at once
        /// under different ids.
        /// </summary>
        private readonly Dictionary<string, GameObject> _IdInstances = new Dictionary<string, GameObject>();

        private void Awake()
        {
            _managedEffects[WorldMapEffectType.TeleportIndicator] = _playerBaseTeleportIndicator;
            _managedEffects[WorldMapEffectType.TeleportFXEnd] = _playerBaseTeleportFXEnd;
            _managedEffects[WorldMapEffectType.PeaceShield] = _playerBasePeaceShield;
            _managedEffects[WorldMapEffectType.BaseSmoke] = _playerBaseSmoke;
            _managedEffects[WorldMapEffectType.BaseFire] = _playerBaseFire;

            Systems.Get<WorldMapSystem>().EffectsManager = this;

            var consumablesSystem = Systems.Get<ConsumablesSystem>();
            var teleportHandler = consumablesSystem.GetHandler<ConsumableTeleportHandler>();
            teleportHandler.TeleportationDelay = _teleportationDelay;
        }

        private void OnDestroy()
        {
            EventHandlerExtensionMethods.RemoveAll(this.Listeners());

            // Returns every tracked instance to the pool; instances placed by ShowUnmanagedEffect
            // were never filed, so they are not included.
            foreach (var type in _uniqueInstances.Keys)
            {
                _uniqueInstances[type].Recycle();
            }

            foreach (var id in _IdInstances.Keys)
            {
                _IdInstances[id].Recycle();
            }
        }

        public void ShowEffectUnique(WorldMapEffectType type, WorldMapCoordinates coordinates)
        {
            var position = Systems.Get<WorldMapSystem>().GetGlobalPositionInt(coordinates);
            ShowEffectUnique(type, position);
        }

        public void ShowEffectUnique(WorldMapEffectType type, Vector3 position)
        {

            // The previous instance is recycled only once the new one is placed, so it stays
            // visible while the prefab loads. If two calls overlap, the instance whose load
            // resolves last is the one kept.
            ShowEffect(type, position).Then(effectInstance =>
            {
                HideEffect(type);
                _uniqueInstances[type] = effectInstance;
            });
        }

        public void ShowEffectWithId(WorldMapEffectType type, string effectId, WorldMapCoordinates coordinates)
        {
            var position = Systems.Get<WorldMapSystem>().GetGlobalPositionInt(coordinates);
            ShowEffectWithId(type, effectId, position);
        }

        public void ShowEffectWithId(WorldMapEffectType type, string effectId, Vector3 position)
        {
            ShowEffect(type, position).Then(effectInstance =>
            {
                // Reusing an id recycles the instance already filed under it, whatever that
                // instance's effect type.
                if (_IdInstances.ContainsKey(effectId))
                    HideEffect(effectId);
                _IdInstances[effectId] = effectInstance;
            });
        }

        private IPromise<GameObject> ShowEffect(WorldMapEffectType type, WorldMapCoordinates coordinates)
        {
            var position = Systems.Get<WorldMapSystem>().GetGlobalPositionInt(coordinates);
            return ShowEffect(type, position);
        }

        /// <summary>
        /// Rejects at once, with the type in the message, when the type has no entry in
        /// _managedEffects. Otherwise it resolves with a positioned pooled instance after the
        /// prefab loads.
        /// </summary>
        private IPromise<GameObject> ShowEffect(WorldMapEffectType type, Vector3 position)
        {
            var promise = new Promise<GameObject>();
            if (!_managedEffects.ContainsKey(type))
            {
                promise.Reject(new AssetBundleException("Attempted to instantiate a WorldMapEffect that is not managed (" + type + ")"));
            }
            else
            {
                AssetProvider.GetPrefab(_managedEffects[type].AssetName).Then(prefab =>
                {
                    var instance = prefab.GetPoolObject();
                    instance.transform.position = position;
                    promise.Resolve(instance);
                });
            }
            return promise;
        }

        /// <summary>
        /// Accepts any asset reference and converts the coordinates only after the prefab loads.
        /// The instance is filed nowhere, so neither HideEffect nor OnDestroy recycles it.
        /// </summary>
        private void ShowUnmanagedEffect(AssetReference assetReference, WorldMapCoordinates coordinates)
        {
            AssetProvider.GetPrefab(assetReference.AssetName).Then(prefab =>
            {
                var position = Systems.Get<WorldMapSystem>().GetGlobalPositionInt(coordinates);
                var instance = prefab.GetPoolObject();
                instance.transform.position = position;
            });
        }

        /// <summary>
        /// Does nothing when no instance of this type is tracked; otherwise it recycles the
        /// instance and drops the entry, so the next unique show starts fresh.
        /// </summary>
        public void HideEffect(WorldMapEffectType type)
        {
            if (!_uniqueInstances.ContainsKey(type))
                return;
            _uniqueInstances[type].Recycle();
            _uniqueInstances.Remove(type);
        }

        public void HideEffect(string effectId)
        {
            if (!_IdInstances.ContainsKey(effectId))
                return;
            _IdInstances[effectId].Recycle();
            _IdInstances.Remove(effectId);
        }
    }
}
