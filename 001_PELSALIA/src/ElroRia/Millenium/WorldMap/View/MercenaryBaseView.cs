/*
 * Shows a mercenary base on the world map. It spawns the visual model that matches the configured
 * base type, fills the level label and a HUD timer display, and toggles smoke or fire effects from
 * the base state. SetupInfo feeds in all per-object data. The fixed-update callback, registered
 * while the view is enabled, counts the expiry timer down and drives a resource icon animation
 * that plays once per object after the model becomes visible. The mercenary id string is the key
 * for both the HUD display and the effects, so Clean uses it to hide them on disable or destroy.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Scripts.WorldMap.Effects;
using ElroRia.Millenium.Utils;
using ElroRia.Millenium.WorldMap.HUD;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.View
{
    /// <summary>
    /// Represents a Merc base in the game world.
    /// </summary>
    public class MercenaryBaseView : WorldMapObjectView
    {
        [SerializeField] private TextMesh _levelLabel;
        /// <summary>
        /// Fallback name key, used when no mercenary base config matches the data's config id.
        /// </summary>
        [SerializeField] private LocalizationKey MercenaryBaseKey;
        [SerializeField] [NotNull] [Tooltip("Transform that will be used by the highlight system to target this base")]
        private Transform _transformToHighlight;
        private WorldMapSystem _worldMapSystem;
        private LocalizationSystem _localizationSystem;
        private int _currentLevel;
        /// <summary>
        /// Remaining seconds until expiry. SetupInfo sets it from the data, and each fixed step
        /// lowers it, stopping at zero.
        /// </summary>
        private double _secondsToExpire;
        private WorldMapTimerDisplay _timerDisplay;
        /// <summary>
        /// Last whole-second value written to the timer display. UpdateTimer compares against it to
        /// skip writing the same text again.
        /// </summary>
        private double _currentTime;
        private bool _smoking;
        private bool _onFire;
        private MercenaryBaseResourceAnimationView _resourceAnimation;

        [SerializeField] private GameObject[] _visuals = new GameObject[0];
        /// <summary>
        /// Substring matched against the _visuals names in SpawnModel. SetupInfo replaces it with
        /// the config's base type.
        /// </summary>
        private string _baseType = "MercBase";
        /// <summary>
        /// Full spawn length, used as the progress denominator. It starts at 1, so a base without
        /// matching config still divides by a nonzero value.
        /// </summary>
        private double _originalTimeSpawn = 1;
        /// <summary>
        /// -1 means no data has been applied yet, so Clean has no HUD display to hide.
        /// </summary>
        private long _mercenaryId = -1;
        /// <summary>
        /// The icon flag comes from the world map system for each object. The two booleans and the
        /// start time track a show sequence that runs once per object.
        /// </summary>
        private bool _isResourceIconShown;
        private bool _startedToShowAnimation;
        private bool _finishedShowingAnimation;
        private float _startedShowingTime;

        protected void Awake()
        {
            _worldMapSystem = Systems.Get<WorldMapSystem>();
            _localizationSystem = Systems.Get<LocalizationSystem>();
        }

        public override void SetupInfo(WorldMapObject worldMapObject)
        {
            SetupInfo(worldMapObject.MercenaryBaseData);
            // WorldMapObjectData is read before base.SetupInfo runs, so UpdateResourceIcon
            // compares the value held before this call with the incoming object.
            UpdateResourceIcon(WorldMapObjectData, worldMapObject);
            base.SetupInfo(worldMapObject);
        }

        private void UpdateResourceIcon(WorldMapObject oldObject, WorldMapObject newObject)
        {
            // A null object counts as id -1, so going from no object to an object, or the reverse,
            // still counts as a change.
            long oldId = oldObject != null ? oldObject.Id : -1;
            long newId = newObject != null ? newObject.Id : -1;
            // Animation state resets only when the object id changes. Re-applying data for the
            // same id leaves a running or finished animation as it is.
            if (oldId != newId)
            {
                if (_resourceAnimation)
                    _resourceAnimation.Hide();

                _startedShowingTime = 0;
                _startedToShowAnimation = false;
                _finishedShowingAnimation = false;
                _isResourceIconShown = false;
                // Without base data the icon flag stays false, so FixedUpdateTimer never starts
                // the visibility check.
                if (newObject != null && newObject.MercenaryBaseData != null)
                    _isResourceIconShown = _worldMapSystem.GetIsResourceIconShownForMercBase(newObject.MercenaryBaseData, (WorldMapCoordinates)newObject.Position);
            }
        }

        protected override void OnChangeGameStateEvent(PELSALIA.Millennium.GameStateChangedEvent eventData)
        {
            base.OnChangeGameStateEvent(eventData);
            // The animation state is cleared but _isResourceIconShown is kept, so after a game
            // state change the show sequence can run again once the model is visible.
            _startedShowingTime = 0;
            _startedToShowAnimation = false;
            _finishedShowingAnimation = false;
            if (_resourceAnimation != null)
                _resourceAnimation.Hide();
        }

        protected override void SpawnModel()
        {
            var model = VisualModel;
            // The loop has no break, so the last entry whose name contains _baseType wins. With no
            // match the base VisualModel is used. _baseType holds its default until SetupInfo has
            // run.
            for (var i = 0; i < _visuals.Length; i++)
            {
                var checkModel = _visuals[i];
                if (checkModel.name.Contains(_baseType))
                    model = checkModel;
            }

            // The model is spawned only while no instance exists; later calls keep the existing
            // pooled instance.
            if (model != null && SpanwedModel == null)
            {
                SpanwedModel = model.GetPoolObject();
                SpanwedModel.transform.position = gameObject.transform.position + InSlotLocalPosition;
                SpanwedModel.ApplyShaders();
            
                // Inactive children are searched too, so the animation view is found even when it
                // starts disabled.
                _resourceAnimation = SpanwedModel.GetComponentInChildren<MercenaryBaseResourceAnimationView>(true);
            }
        }

        /// <summary>
        /// Sets up the base information based on the given data.
        /// </summary>
        /// <param name="data">The MercenaryBaseData object containing the base information.</param>
        private void SetupInfo(MercenaryBaseData data)
        {
            var mercBase = _worldMapSystem.WorldMapHelper.FindMercBaseWithWodId(data.ConfigWodId);
            string strName;
            // With config, the config's localization key goes through the name affix before
            // lookup. Without config, the serialized fallback key is used.
            if (mercBase != null)
            {
                _baseType = mercBase.BaseType;
                _originalTimeSpawn = mercBase.SpawnLength;
                var affixes = Systems.Get<PELSALIA.Millennium.IAffixesHolder>().Affixes;
                strName = _localizationSystem.Text(affixes.Name.Format(mercBase.LocalizationKey));
            }
            else
            {
                strName = _localizationSystem.Text(MercenaryBaseKey);
            }

            _secondsToExpire = data.SecondsToExpire;
            _currentLevel = data.Level;
            _levelLabel.text = _currentLevel.ToString();
            _mercenaryId = data.Id;
            // Each setter shows or hides an effect only on a transition, so repeating setup with
            // the same state adds nothing.
            IsSmoking = data.State == BaseState.Occupied;
            IsOnFire = data.State == BaseState.Overtime;

            // The HUD display is keyed by the mercenary id string. The timer component is fetched
            // back with the same key and may be null, which UpdateTimer tolerates.
            _worldMapSystem.DisplayManager.ShowDisplay(strName, _mercenaryId.ToString(), Attribution.Mercenary, transform.position);
            _timerDisplay = _worldMapSystem.DisplayManager.GetDisplayComponent<WorldMapTimerDisplay>(_mercenaryId.ToString());
            UpdateTimer(_secondsToExpire);
        }
    
        private void UpdateTimer(double time)
        {
            // Progress is the remaining share of the spawn length, capped at 1: 30 s left of 120
            // gives 0.25. The shown time is rounded up, so 29.3 s displays as 30.
            float progress = Math.Min(Convert.ToSingle(time / _originalTimeSpawn), 1);
            double newTime = Math.Ceiling(time);
            // Text and bar refresh only when the whole-second value changes, or on every call
            // while it is zero. That zero case also covers the first call, since _currentTime
            // starts at 0.
            if (!_currentTime.Equals(newTime) || _currentTime.Equals(0))
            {
                _currentTime = newTime;
                string formatString = TimeFormater.FormatSeconds(_currentTime);
                if (_timerDisplay != null)
                {
                    _timerDisplay.SetText(formatString);
                    _timerDisplay.SetProgress(progress);
                }
            }
        }
    
        private void FixedUpdateTimer()
        {
            // Runs from OnEnable to OnDisable through UpdatesManager and counts down locally from
            // the value set in SetupInfo.
            _secondsToExpire -= Time.fixedDeltaTime;
            if (_secondsToExpire < 0)
                _secondsToExpire = 0;

            UpdateTimer(_secondsToExpire);

            // The visibility check stops once the sequence has finished, and never runs for a base
            // without a resource icon.
            if (!_finishedShowingAnimation && _isResourceIconShown)
                CheckIsObjectInView();
        }

        private void CheckIsObjectInView()
        {
            if (_resourceAnimation != null)
            {
                // First the step waits for the renderer to be visible. From 0.5 s to 2 s after
                // that, PlayStartAnimation is called on each fixed step, and after 2 s the
                // animation stops and is marked finished. For example, visible at t = 10 plays
                // from 10.5 and stops after 12. The 2 s branch is tested first, so it takes
                // precedence.
                if (_startedToShowAnimation == false)
                {
                    if (_resourceAnimation.MainRender.isVisible)
                    {
                        _startedToShowAnimation = true;
                        _startedShowingTime = Time.time;
                    }
                }
                else if (_startedToShowAnimation && _startedShowingTime + 2 < Time.time)
                {
                    _resourceAnimation.StopAnimation();
                    _startedToShowAnimation = false;
                    _finishedShowingAnimation = true;
                }
                else if (_startedToShowAnimation && _startedShowingTime + 0.5f < Time.time)
                {
                    _resourceAnimation.PlayStartAnimation();
                }
            }
        }

        private void Clean()
        {
            IsSmoking = false;
            IsOnFire = false;
            // Setting both flags to false hides any active effect first. The display is hidden
            // only once SetupInfo has assigned an id.
            if (_mercenaryId != -1)
            {
                _worldMapSystem.DisplayManager.HideDisplay(_mercenaryId.ToString());
                _timerDisplay = null;
            }
        }

        public override Transform GetTransformToHighlight()
        {
            return _transformToHighlight;
        }

        protected override void OnEnable()
        {
            UpdatesManager.AddFixedUpdate(FixedUpdateTimer, this);
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            UpdatesManager.RemoveFixedUpdate(FixedUpdateTimer);
            Clean();
            base.OnDisable();
        }
    
        protected override void OnDestroy()
        {
            Clean();
            base.OnDestroy();
        }

        public bool IsOnFire
        {
            get => _onFire;
            set
            {
                // The system is resolved on each set. If it is missing, nothing happens and
                // _onFire keeps its value.
                var system = Systems.Get<WorldMapSystem>();
                if (system == null)
                    return;
            
                if (value && !_onFire)
                {
                    // The effect is keyed by the mercenary id, the same key the smoke setter uses.
                    system.EffectsManager.ShowEffectWithId(WorldMapEffectType.BaseFire, _mercenaryId.ToString(), transform.position);
                }
                if (!value && _onFire)
                {
                    system.EffectsManager.HideEffect(_mercenaryId.ToString());
                }
                _onFire = value;
            }
        }
    
        public bool IsSmoking
        {
            get => _smoking;
            set
            {
                var system = Systems.Get<WorldMapSystem>();
                if (system == null)
                    return;
            
                if (value && !_smoking)
                {
                    system.EffectsManager.ShowEffectWithId(WorldMapEffectType.BaseSmoke, _mercenaryId.ToString(), transform.position);
                }
                if (!value && _smoking)
                {
                    system.EffectsManager.HideEffect(_mercenaryId.ToString());
                }
                _smoking = value;
            }
        }
    }
}
