/*
 * Shows the vault model for the current vault level at this object's position. A SpawnVaultEvent
 * records the level, then a promise chain loads the slot prefab, takes a pooled slot view from it,
 * loads the model prefab for that level and attaches a new instance of it to the slot view.
 * Destroying the object returns the slot view to the pool and drops all event listeners.
 */
using UnityEngine;
using ElroRia.Millenium.Utils;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class VaultSlotData : MonoBehaviour
    {
        [SerializeField] private AssetReference _prefabToSpawn;

        private VaultSlotView _vaultSlotView;
        /// <summary>
        /// Kept between steps so LoadBuildingModelToSlot, which runs later in the promise chain,
        /// knows which level's model to load.
        /// </summary>
        private int _currentVaultLevel;

        [SerializeField] 
        private string _vaultModelName = "vault_lvl{0}";

        private void Awake()
        {
            AddListeners();
        }

        private void OnDestroy()
        {
            RecycleSlotView();
            RemoveListeners();
        }

        /// <summary>
        /// Any attached vault object is removed first, then the slot view goes back to the pool.
        /// Nulling the reference makes later calls do nothing.
        /// </summary>
        private void RecycleSlotView()
        {
            if (_vaultSlotView != null)
            {
                if (_vaultSlotView.IsVaultAdded)
                {
                    _vaultSlotView.RemoveVaultObject();
                }
                
                ExtensionMethodsPoolComponent.Recycle(_vaultSlotView.gameObject);
                _vaultSlotView = null;
            }
        }

        private void AddListeners()
        {
            this.Listeners()
                .Add<SpawnVaultEvent>(OnSpawnVaultEvent)
                .Add<VaultInvestmentFinishedEvent>(OnVaultInvestmentFinishedEvent);
        }

        private void RemoveListeners()
        {
            this.Listeners().RemoveAll();
        }

        private void OnSpawnVaultEvent(SpawnVaultEvent eventData)
        {
            _currentVaultLevel = eventData.VaultLevel;
            AssetProvider.GetPrefab(_prefabToSpawn.AssetName)
                .Then(InstantiateSlotView)
                .Then(LoadBuildingModelToSlot);
        }

        private IPromise LoadBuildingModelToSlot()
        {
            string prefabName = GetPrefabName(_currentVaultLevel);
            return AssetProvider.GetPrefab(prefabName).Then(InstantiateVaultModelPrefab);
        }

        private void InstantiateSlotView(GameObject prefab)
        {
            // Recycling first means a repeated spawn event replaces the slot view rather than
            // leaving the old one in the scene.
            RecycleSlotView();
            
            _vaultSlotView = prefab.GetPoolObject().GetComponent<VaultSlotView>();
            _vaultSlotView.transform.position = gameObject.transform.position;
            ShaderHelper.ApplyShaders(_vaultSlotView.gameObject);
        }

        private void InstantiateVaultModelPrefab(GameObject prefab)
        {
            // The model is attached only when a slot view exists.
            if (_vaultSlotView != null)
            {
                // The model comes from Instantiate rather than from the pool.
                GameObject instantiatedPrefab = Instantiate(prefab);
                _vaultSlotView.AddVaultObject(instantiatedPrefab.GetComponent<VaultView>());
            }
        }

        private void OnVaultInvestmentFinishedEvent(VaultInvestmentFinishedEvent eventData)
        {
        }

        private string GetPrefabName(int vaultLevel)
        {
            return string.Format(_vaultModelName, vaultLevel);
        }
    }
}
