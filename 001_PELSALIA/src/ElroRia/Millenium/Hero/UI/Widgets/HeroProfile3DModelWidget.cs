/*
 * Displays a rotatable 3D hero model in the UI. The visual id from the parameters is turned into a
 * prefab key, and the instance for each key is created once, cached in _heroModels and reactivated
 * on later shows. Update turns horizontal mouse drags into a spin speed that decays after release;
 * the speed accumulates into _rotation, which is applied through the model's
 * HeroRotationController. OnDataChanged and Dispose hide every cached model and zero the rotation.
 * The 3D camera is enabled only between InitializeData and Dispose.
 */
using System.Collections.Generic;
using Assets.ElroRia.Millenium.Scripts.Hero.Animation;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Serialization;

namespace ElroRia.Millenium.Hero.UI.Widgets
{
    public class HeroProfile3DModelWidget : Widget<HeroProfile3DModelWidgetParameters>
    {
        private const float MIN_ROTATION_SPEED = 0.1f;
        
        [SerializeField]
        [FormerlySerializedAs("UI3DCamera")]
        private Camera _ui3DCamera;
        [SerializeField]
        private float _rotationDeceleration;
        [SerializeField]
        private float _rotationFactor;
        [SerializeField]
        private Vector3 _heroPosition;

        private HeroRotationController _rotationController;
        private Dictionary<string, GameObject> _heroModels = new Dictionary<string, GameObject>();
        private float _rotation;
        private float _rotationSpeed;
        private Vector2 _touchPosition;

        /// <summary>
        /// Key most recently requested. A prefab that finishes loading under a different key is
        /// discarded.
        /// </summary>
        private string _currentModel;

        protected override IPromise InitializeData()
        {
            ShowModel(Systems.Get<HeroSystem>().GetHero3DmodelFromVisualId(Model.ProfileModelId));
            _ui3DCamera.enabled = true;
            return Promise.Resolved();
        }

        private void ShowModel(string modelToShow)
        { 
            _currentModel = modelToShow;
            if (!_heroModels.ContainsKey(modelToShow))
            {
                // While a load is pending, the key is still missing from the cache, so repeated
                // requests for it start further loads.
                AssetProvider.GetPrefab(modelToShow)
                    .Then(x => { InstantiateModel(x, modelToShow); });
            }
            else
            {
                InitializeModel(_heroModels[modelToShow]);
            }
        }

        private void InstantiateModel(GameObject heroModel, string modelType)
        {
            if (_currentModel != modelType)
            {
                return;
            }
            // Replaces an instance already cached under this key, for example when two loads for
            // the same key have both completed.
            if (_heroModels.ContainsKey(modelType))
            {
                Destroy(_heroModels[modelType].gameObject);
            }
            GameObject tempHero = Instantiate(heroModel);
            tempHero.transform.SetParentAndResetScale(gameObject.transform);
            _heroModels[modelType] = tempHero;
            InitializeModel(tempHero);
        }

        private void InitializeModel(GameObject heroModel)
        {
            heroModel.SetActive(true);
            heroModel.transform.localPosition = _heroPosition;
            // This runs before _rotationController is reassigned, so it resets the previous
            // model's controller. The new controller then receives the current _rotation.
            ResetHeroRotation();
            _rotationController = heroModel.GetComponentInChildren<HeroRotationController>();
            SetHeroRotation(_rotation);
        }

        public override void Dispose()
        {
            ResetHeroRotation();
            _rotationController = null;
            _rotation = _rotationSpeed = 0;
            HideAllModels();
            base.Dispose();
            // The camera is turned off after base disposal; InitializeData turns it back on.
            _ui3DCamera.enabled = false;
        }

        protected override IPromise OnDataChanged()
        {
            _rotation = _rotationSpeed = 0;
            HideAllModels();
            ShowModel(Systems.Get<HeroSystem>().GetHero3DmodelFromVisualId(Model.ProfileModelId));
            
            return base.OnDataChanged();
        }

        protected void HideAllModels()
        {
            // Models stay cached and are only deactivated. Each has its own rotation controller
            // reset and its position zeroed.
            foreach (var key in _heroModels.Keys)
            {
                ResetHeroRotation(_heroModels[key].GetComponentInChildren<HeroRotationController>());
                _heroModels[key].transform.localPosition = Vector3.zero;
                _heroModels[key].SetActive(false);
            }
        }

        private void SetHeroRotation(float rotation)
        {
            if (_rotationController != null)
            {
                _rotationController.SetRotation(Vector3.up, rotation);
            }
        }

        public void ResetHeroRotation(HeroRotationController rotationController)
        {
            if (rotationController != null)
            {
                rotationController.ResetRotation();
            }
        }

        public void ResetHeroRotation()
        {
            ResetHeroRotation(_rotationController);
        }

        private void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                _touchPosition = Input.mousePosition;
            }

            if (Input.GetMouseButton(0))
            {
                // Speed is the pixel shift since the last frame, computed as previous x minus
                // current x, so dragging right gives a negative value.
                _rotationSpeed = _touchPosition.x - Input.mousePosition.x;
                _touchPosition = Input.mousePosition;
            }
            else
            {
                // After release, the speed decays each frame. For example, with speed 10,
                // deceleration 5 and a 0.02 s frame, t is 0.1 and the speed becomes 9.
                _rotationSpeed = Mathf.Lerp(_rotationSpeed, 0, _rotationDeceleration * Time.deltaTime);
            }

            // Rotation stops updating once the speed falls to 0.1 or below.
            if (Mathf.Abs(_rotationSpeed) > MIN_ROTATION_SPEED)
            {
                _rotation += _rotationSpeed * _rotationFactor;
                SetHeroRotation(_rotation);
            }
        }
    }
}
