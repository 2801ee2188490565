/*
 * Controls a rate-us floating button on the HUD and opens the rating and feedback dialogs. The
 * button is wanted while HasRatedApp is false and the mining rig level reaches the threshold.
 * Event-driven changes are stored in _updateFloatingButton and _disposeFloatingButton and applied
 * at the next AllWidgetsClosedEvent. They apply at once only when no widget is open. Listeners are
 * added only if the app was unrated at Start.
 */
using System;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.Commons;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class RateUsManager : MonoBehaviour
    {
        [SerializeField] private ScriptableGuid _buttonSlot;
        [SerializeField] private FloatingActionButtonBaseParameters _buttonParameters;
        [SerializeField] private AssetReference _rateUsDialog;
        [SerializeField] private AssetReference _rateUsFeedbackDialog;
        
        /// <summary>
        /// Read anew from the save system on each access; the local starts false before Load writes
        /// into it.
        /// </summary>
        private bool HasRatedApp
        {
            get
            {
                var hasRatedApp = false;
                Systems.Get<SaveSystem>().Load("HasRatedApp", ref hasRatedApp);
                return hasRatedApp;
            }
        }
        
        private bool _disposeFloatingButton;
        private bool _hasRateAppFloatingButton;

        [SerializeField] private int _minigRigLevelThreshold = 6;
        private bool _updateFloatingButton;
        /// <summary>
        /// Starts false, so the check made at Start is deferred until the first
        /// AllWidgetsClosedEvent.
        /// </summary>
        private bool _allWidgetsClosed;

        private void Start()
        {
            // Begins by disposing the slot's button and clearing the flag, then runs one update
            // check with a null event.
            DisposeButton();
            AddListeners();

            OnButtonUpdateEvent(null);
        }

        private void OnDestroy()
        {
            RemoveListeners();
        }
        
        private void AddListeners()
        {
            if (!HasRatedApp)
            {
                this.Listeners()
                    .Add<BuildingsUpdatedEvent>(OnButtonUpdateEvent)
                    .Add<LoginSuccessEvent>(OnButtonUpdateEvent)
                    .Add<RatedAppEvent>(OnButtonUpdateEvent)
                    .Add<ShowRateUsFeedbackDialogEvent>(OnShowRateUsFeedbackDialogEvent)
                    .Add<FirstWidgetOpenedEvent>(OnFirstWidgetOpened)
                    .Add<AllWidgetsClosedEvent>(OnAllWidgetsClosedEvent);
            }
        }

        private void RemoveListeners()
        {
            this.Listeners().RemoveAll();
        }

        private void OnAllWidgetsClosedEvent(AllWidgetsClosedEvent eventData)
        {
            // Pending work runs here and the flags are reset; after this, checks run at once until
            // FirstWidgetOpenedEvent.
            if (_disposeFloatingButton)
            {
                DisposeButton();
                _disposeFloatingButton = false;
            }

            if (_updateFloatingButton)
            {
                UpdateFloatingButton();
                _updateFloatingButton = false;
            }
            
            _allWidgetsClosed = true;
        }

        private void OnFirstWidgetOpened(GameEvent eventData)
        {
            _allWidgetsClosed = false;
        }
        
        private void OnButtonUpdateEvent(GameEvent eventData)
        {
            // Example: with threshold 6, rig level 5 marks an existing button for disposal, and
            // level 6 or higher marks an update.
            if (!ShouldShowButtonByMiningRig)
            {
                if(_hasRateAppFloatingButton)
                {
                    _disposeFloatingButton = true;
                }
            }
            else
            {    
                _updateFloatingButton = true;
            }

            if(_allWidgetsClosed)
            {
                UpdateFloatingButton();
            }
        }

        private bool ShouldShowButtonByMiningRig => Systems.Get<MillenniumBuildingSystem>().GetMiningRigLevel() >= _minigRigLevelThreshold;

        private void UpdateFloatingButton()
        {
            // Spawns only if the button is not shown, the app is unrated and the level is high
            // enough. It disposes only if the button is shown and the app is either rated or below
            // the threshold.
            if (!_hasRateAppFloatingButton && !HasRatedApp && ShouldShowButtonByMiningRig)
            {
                _buttonParameters.Action = OnRateUsClicked;
                _hasRateAppFloatingButton = true;
                EventsManager.SendEvent(
                    new SpawnHudFloatingActionWidgetEvent().Set(_buttonSlot.Guid, _buttonParameters));
            }
            else if (_hasRateAppFloatingButton && (HasRatedApp || !ShouldShowButtonByMiningRig))
            {
                DisposeButton();
            }
        }

        private void DisposeButton()
        {
            // Clearing the flag lets a later update spawn the button again.
            _hasRateAppFloatingButton = false;
            EventsManager.SendEvent(new DisposeHudFloatingActionWidgetEvent().Set(_buttonSlot.Guid));
        }

        private void OnRateUsClicked()
        {
            EventsManager.SendEvent<OpenDialog>(new OpenDialog().Set(_rateUsDialog.AssetName, new DialogParameters()));
            EventsManager.SendEvent(new RateUsTrackingEvent().Set(RateUsTrackingStep.RatingDialogOpened));
        }

        private void OnShowRateUsFeedbackDialogEvent(ShowRateUsFeedbackDialogEvent eventData)
        {
            EventsManager.SendEvent<OpenDialog>(new OpenDialog().Set(_rateUsFeedbackDialog.AssetName, new DialogParameters()));
        }
    }
}
