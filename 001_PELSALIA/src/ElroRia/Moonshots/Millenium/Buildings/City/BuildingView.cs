/*
 * Displays one placed building inside a slot: a copy of its visual model created at Start, a
 * pooled production boost effect switched on and off on request, and a pooled instant build
 * effect. Visibility set before Start is remembered and applied once the model copy exists.
 */
using ElroRia.Millenium.Utils;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Serialization;

namespace ElroRia.Moonshots.Millenium.Buildings.City
{
    public sealed class BuildingView : MoonshotsMonoBehaviour
    {
        [FormerlySerializedAs("inSlotLocalPosition")]
        public Vector3 InSlotLocalPosition;

        [FormerlySerializedAs("visualModel")]
        public GameObject VisualModel;

        public AssetReference BuildingScreenPrefab;
        public GameObject ProductionBoostEffect;

        [SerializeField]
        private GameObject _instantBuildEffect;

        private GameObject _poolObjectReference;
        private GameObject _building;
        /// <summary>
        /// Remembers the last requested visibility, so a value set before Start is applied to the
        /// model copy when it is created.
        /// </summary>
        private bool _currentVisibility;

        public bool Visible
        {
            set
            {
                if (_building != null)
                {
                    _building.SetActive(value);
                }
                _currentVisibility = value;
            }
        }

        /// <summary>
        /// The visual model is copied and placed at InSlotLocalPosition under this view, shaders
        /// are applied to it, and then the stored visibility is applied.
        /// </summary>
        private void Start()
        {
            if (VisualModel != null)
            {
                _building = Instantiate(VisualModel);
                _building.transform.SetParent(gameObject.transform, false);
                _building.transform.localPosition = InSlotLocalPosition;
                
                _building.ApplyShaders();
                
                this.Visible = _currentVisibility;
            }
        }

        /// <summary>
        /// Takes at most one pooled effect while it is shown and recycles it when turned off;
        /// repeated calls with the same value do nothing.
        /// </summary>
        public void ShowProductionBoostEffect(bool showBoostEffect)
        {
            if (ProductionBoostEffect != null)
            {
                if (showBoostEffect && _poolObjectReference == null)
                {
                    SetObjectFromPool();
                }
                else if (!showBoostEffect && _poolObjectReference != null)
                {
                    _poolObjectReference.gameObject.Recycle();
                    _poolObjectReference = null;
                }
            }
        }

        private void SetObjectFromPool()
        {
            _poolObjectReference = ProductionBoostEffect.GetPoolObject();
            // The pooled effect is placed in world space at this view's position offset by the
            // prefab's local position.
            _poolObjectReference.transform.position = this.transform.position + ProductionBoostEffect.transform.localPosition;
        }

        public void ShowInstantBuildAnimation()
        {
            if (_instantBuildEffect != null)
            {
                // The instant build effect is taken from the pool and left untracked, so this view
                // never recycles it.
                var go = _instantBuildEffect.gameObject.GetPoolObject();
                go.transform.position = this.transform.position;
            }
        }

        /// <summary>
        /// Returns a boost effect that is still shown to the pool when the view is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            if (_poolObjectReference != null)
            {
                _poolObjectReference.gameObject.Recycle();
                _poolObjectReference = null;
            }
        }
    }
}
