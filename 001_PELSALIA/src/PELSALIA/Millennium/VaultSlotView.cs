/*
 * Represents a clickable vault slot in the world. It opens the vault screen, or a locked screen
 * while the vault level is zero or less. AddVaultObject attaches a vault view, parents it here and
 * refreshes the level display, and RemoveVaultObject destroys that view again. The current level
 * is read from the vault system each time it is needed.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Inputs.World;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class VaultSlotView : MoonshotsMonoBehaviour, IWidgetModel, IWorldObjectClickable
    {
        [SerializeField] private AssetReference _screenToOpen;
        [SerializeField] private AssetReference _lockedScreenToOpen;
        [SerializeField] private WodIdAsset _vaultStatWodId;
        [SerializeField] private GameObject _levelObjectCanUpgradeNormal;
        [SerializeField] private GameObject _levelObjectNormal;
        [SerializeField] private List<TextMesh> _levelTxts = new List<TextMesh>();

        public WodIdAsset CurrentVaultWod { get; set; }
        public bool IsClickable => true;
        public int Priority => 2;
        /// <summary>
        /// Falls back to 0 when no stat asset is assigned.
        /// </summary>
        public long Id => _vaultStatWodId != null ? _vaultStatWodId.Id : 0;

        public bool BlocksRaycasts => true;

        private VaultView _vaultView;

        public void OnWorldObjectClicked(InputEvent eventData)
        {
            if (_vaultStatWodId == null)
            {
                return;
            }
            
            // Level 0 opens the locked screen, and level 3 opens the regular one.
            var screenName =  GetVaultLevel() <= 0
                ? _lockedScreenToOpen.AssetName
                : _screenToOpen.AssetName;
            var eventPayload = new OpenScreen().Set(
                screenName,
                new ScreenWithTabsParameters());
            EventsManager.SendEvent(eventPayload);
        }

        public bool IsVaultAdded => _vaultView != null;

        public void AddVaultObject(VaultView view)
        {
            _vaultView = view;
            _vaultView.gameObject.SetActive(true);
            // Passing false keeps the view's local transform, and its position is then zeroed so
            // it sits at the slot origin.
            _vaultView.transform.SetParent(this.gameObject.transform, false);
            _vaultView.transform.localPosition = Vector3.zero;
            UpdateLevels();
        }

        public void RemoveVaultObject()
        {
            if (_vaultView != null)
            {
                // Clearing the field after destroying the view makes IsVaultAdded false and makes
                // a second call do nothing.
                Destroy(_vaultView.gameObject);
                _vaultView = null;
            }
        }

        private void UpdateLevels()
        {
            if (GetVaultLevel() <= 0)
            {
                _levelObjectCanUpgradeNormal.SetActive(false);
                _levelObjectNormal.SetActive(false);
            }
            else
            {
                _levelObjectNormal.SetActive(true);
                for (int i = 0; i < _levelTxts.Count; i++)
                {
                    // At level 3, every level text mesh shows "3".
                    _levelTxts[i].text = GetVaultLevel().ToString();
                }
            }
        }


        int GetVaultLevel()
        {
            return Systems.Get<VaultSystem>().CurrentVaultLevel;
        }
    }
}
