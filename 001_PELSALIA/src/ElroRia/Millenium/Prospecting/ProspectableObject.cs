/*
 * Places a tinted, clickable marker at a world-map coordinate and turns a click on it into a probe
 * launch. Initialize tints the sprites, sets the level text and icon, and moves the object to the
 * coordinate's global position. After a delay it also spawns a position-indicator widget that
 * tracks the child renderer. On click, if the prospecting system can send a probe, a pooled effect
 * is spawned and the marker recycles itself, and the reveal event is sent only when that effect's
 * animation reports the probe has landed. Otherwise the error dialog event matching the selected
 * probe type is sent.
 */
using System;
using ElroRia.Millenium.Inputs.World;
using ElroRia.Millenium.Scripts.WorldMap.Prospecting;
using ElroRia.Millenium.Utils;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Millenium.WorldMap.Prospecting;
using ElroRia.Millenium.WorldMap.Widgets;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Prospecting
{
    public class ProspectableObject : MonoBehaviour, IWorldObjectClickable
    {
        #region Inspector

        /// <summary>
        /// Seconds between Initialize and the indicator widget spawn; the default is 0.5.
        /// </summary>
        [SerializeField]
        private float _positionerDelay = 0.5f;

        [SerializeField]
        private GameObject _markerWidgetPrefab;

        /// <summary>
        /// Looked up with GameObject.Find on every Initialize; if no active scene object has this
        /// name, Find returns null and reading its transform throws.
        /// </summary>
        [SerializeField]
        private string _widgetParentTransformName = "WidgetManager";

        [SerializeField]
        private GameObject _veinProspectEffectPrefab;

        [SerializeField, Multiline]
        private string _feedbackText;

        #endregion

        private WorldMapCoordinates _position;

        private OpenDialog _errorDialog;
        private OpenDialog _errorPremiumDialog;

        [SerializeField]
        private SpriteRenderer[] _toTint;

        [SerializeField]
        private TextMesh _levelText;

        [SerializeField]
        private SpriteRenderer _iconRenderer;

        private ProspectingSystem _prospectingSystem;
        /// <summary>
        /// Pending or finished widget spawn. While it is non-null, SpawnPositionButton requests no
        /// second widget; OnDisable clears it so a later Initialize spawns a fresh one.
        /// </summary>
        private IPromise<Widget> _buttonSpawn;

        private Renderer _childRenderer;

        private Transform _widgetParenTransform;

        /// <summary>
        /// A single instance is reused for every probe landing.
        /// </summary>
        private HapticFeedbackEvent _hapticFeedbackEvent = new HapticFeedbackEvent(HapticFeedbackType.Success);

        [SerializeField]
        private Sprite _unknownIcon;

        /// <summary>
        /// The sprite assigned in the prefab, captured in Awake so Initialize can switch back after
        /// a marker has shown _unknownIcon.
        /// </summary>
        private Sprite _defaultIcon;

        private void Awake()
        {
            _prospectingSystem = Systems.Get<ProspectingSystem>();
            // The first Renderer on this object or its children; the indicator widget targets it.
            _childRenderer = GetComponentInChildren<Renderer>();
            if (_iconRenderer != null)
            {
                _defaultIcon = _iconRenderer.sprite;
            }
        }

        private void OnDisable()
        {
            // The widget is disposed once the spawn resolves, even if it is still waiting on the
            // delay.
            if (_buttonSpawn != null)
            {
                _buttonSpawn.Then(Widget.SafeDisposeWidget);
                _buttonSpawn = null;
            }
        }

        public void Initialize(WorldMapCoordinates position, OpenDialog errorDialog, OpenDialog errorPremiumDialog, UnrevealedObjectVo value)
        {
            _widgetParenTransform = GameObject.Find(_widgetParentTransformName).transform;
            // _toTint and _levelText must be assigned; only _iconRenderer is null-checked here.
            for (var index = 0; index < _toTint.Length; index++)
            {
                _toTint[index].color = value.Color;
            }

            _position = position;
            _errorDialog = errorDialog;
            _errorPremiumDialog = errorPremiumDialog;
            _levelText.text = value.Level;
            transform.position = Systems.Get<WorldMapSystem>().GetGlobalPosition(position);
            SpawnPositionButton();
            if (_iconRenderer != null)
            {
                // A null or empty level shows the unknown icon; any other level restores the
                // prefab's default icon.
                _iconRenderer.sprite = string.IsNullOrEmpty(value.Level) ? _unknownIcon : _defaultIcon;
            }
        }

        private void SpawnPositionButton()
        {
            if (_buttonSpawn == null)
            {
                // Starting from a resolved promise makes the delay run before the asset provider
                // is asked for the widget.
                _buttonSpawn = Promise.Resolved()
                    .WaitForSeconds(_positionerDelay)
                    .Then(() => AssetProvider.GetWidget(_markerWidgetPrefab.name, new PositionIndicatorParameters {Target = _childRenderer}, _widgetParenTransform));
            }
        }

        #region Interface

        /// <summary>
        /// Every marker is clickable with the same priority 1 and id 0.
        /// </summary>
        public bool IsClickable => true;

        public int Priority => 1;

        public long Id => 0;

        public bool BlocksRaycasts => true;

        public void OnWorldObjectClicked(InputEvent eventData)
        {
            // These values are copied to locals because the landing handler runs later, after this
            // marker is recycled, so it keeps the click-time values even if the fields change.
            var isPremium = _prospectingSystem.IsSelectedProbePremium();
            var position = _position;
            if (_prospectingSystem.CanSendProbe)
            {
                var newEffectEmitter = _veinProspectEffectPrefab.GetPoolObject();
                newEffectEmitter.transform.position = transform.position;
                var setTextEffect = newEffectEmitter.GetComponent<SetTextMeshText>();
                if (setTextEffect)
                {
                    setTextEffect.SetText(Systems.Get<LocalizationSystem>().Text(_feedbackText));
                }

                var probeAnimationEvent = newEffectEmitter.GetComponentInChildren<ProspectingAnimationEvent>();
                if (probeAnimationEvent != null)
                {
                    // The variable is declared as null first so the lambda can refer to itself and
                    // unsubscribe.
                    Action<ProspectingAnimationEventEnum> onProbeAnimationEvent = null;
                    onProbeAnimationEvent = animationEvent =>
                    {
                        // Only VeinProbeLanded triggers the reveal; any other animation event
                        // leaves the handler subscribed.
                        if (animationEvent == ProspectingAnimationEventEnum.VeinProbeLanded)
                        {
                            SendProbeEvent(isPremium, position);
                            probeAnimationEvent.OnAnimationEvent -= onProbeAnimationEvent;
                            EventsManager.SendEvent(_hapticFeedbackEvent);
                        }
                    };

                    probeAnimationEvent.OnAnimationEvent += onProbeAnimationEvent;
                }

                // The marker is recycled right after subscribing, without waiting for the landing.
                gameObject.Recycle();
            }
            else
            {
                EventsManager.SendEvent(isPremium ? _errorPremiumDialog : _errorDialog);
            }
        }

        #endregion Interface

        private void SendProbeEvent(bool isProbePremium, WorldMapCoordinates position)
        {
            // Only the coordinate is sent with the reveal event.
            EventsManager.SendEvent(new RevealScannedObjectEvent().Set(position));
        }
    }
}
