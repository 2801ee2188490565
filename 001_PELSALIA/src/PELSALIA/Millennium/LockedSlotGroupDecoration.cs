/*
 * Scene decoration covering a locked slot group. While Locked it takes clicks and opens a dialog
 * describing the first requirement of the group's building. A matching SlotGroupUnlockedEvent
 * moves it to WaitingForDialogToBeClosed and starts a polled update, and the next DialogClosed
 * moves it to Removing. Once the player base is shown with no screen open, the update stops all
 * listening, scrolls the camera to the lock and fires the Unlock animation. An unlock during
 * start-up destroys the object at once.
 */
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Buildings;
using PELSALIA.Millennium.UI;
using ElroRia.Millenium.Inputs.World;
using ElroRia.Millenium.Inputs.World.Events;
using ElroRia.Moonshots.Millenium.Buildings.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class LockedSlotGroupDecoration : MonoBehaviour, IWorldObjectClickable
    {
        private const string ANIMATOR_UNLOCK_TRIGGER = "Unlock";
        private const int LOW_PRIORITY = -10;
        private const int HIGH_PRIORITY = 10;

        [SerializeField, NotNull] private WodIdAsset _slotGroup = default;
        [SerializeField, NotNull] private Animator _slotAnimator = default;
        [SerializeField, NotNull] private Transform _cameraPosition = default;
        [SerializeField] private GenericDialogParameters _slotLockedDialogParameters = default;
        //doesn't need to be serialized, _slotLockedDialogParameters is serialized in play mode and isn't destroyed when exiting the Scene
        private LocalizationKey _slotLockedDescCacheKey;

        /// <summary>
        /// Defaults to Locked, the first enum member, so a fresh decoration is clickable.
        /// </summary>
        private State _currentState;
        private IGameStateTrackingSystem _gameStateTracker;
        private IScreenTrackingSystem _screenTracker;
        private UpdateHandler _updateHandler;
        
        private void Awake()
        {
            _gameStateTracker = Systems.Get<IGameStateTrackingSystem>();
            _screenTracker = Systems.Get<IScreenTrackingSystem>();
            // Subscriptions are made here and removed by StopListening, on unlock or on destroy.
            this.Listeners().Add<DialogClosed>(OnDialogClosed)
                .Add<SlotGroupUnlockedEvent>(OnSlotGroupUnlockedEvent);
        }
        private void Start()
        {
            // The handler calls UpdateRemoveLock. StartUpdate is called on it by a matching unlock
            // event, and StopUpdate by StopListening.
            _updateHandler = this.CreateUpdateHandler(UpdateRemoveLock, 0.5f);
        }
        private void OnDestroy()
        {
            StopListening();
        }
        private void StopListening()
        {
            _updateHandler.StopUpdate();
            this.Listeners().RemoveAll();
        }

        private void OnDialogClosed(DialogClosed dialogManager)
        {
            // Any dialog closing advances the state, but only while waiting; in every other state
            // the event is ignored.
            if (_currentState != State.WaitingForDialogToBeClosed)
                return;

            _currentState = State.Removing;
        }

        private void OnSlotGroupUnlockedEvent(SlotGroupUnlockedEvent eventData)
        {
            if (eventData.SlotGroupWodId != _slotGroup.Id)
                return;

            // During start-up the decoration is destroyed with no animation or camera move.
            if(eventData.IsGameStartingUp)
            {
                Destroy(gameObject);
                return;
            }
            _currentState = State.WaitingForDialogToBeClosed;
            _updateHandler.StartUpdate();
        }

        private void UpdateRemoveLock()
        {
            if(CanShowRemoveLock())
            {
                // Listening and updates stop before the animation plays, so this block runs once.
                StopListening();

                _currentState = State.Unlocked;

                EventsManager.SendEvent(new WorldScrollToPositionEvent().Set(_cameraPosition.position));

                _slotAnimator.SetTrigger(ANIMATOR_UNLOCK_TRIGGER);

            }
        }
        private bool CanShowRemoveLock()
        {
            return _currentState == State.Removing
                && _gameStateTracker.GetCurrentGameState() == GameStateEnum.PLAYER_BASE
                && !_screenTracker.IsAnyScreenOpen();
        }

        #region IWorldObjectClickable
        /// <summary>
        /// Takes clicks and blocks raycasts only while Locked; priority is 10 when Locked and -10
        /// otherwise.
        /// </summary>
        public bool IsClickable => _currentState == State.Locked;
        public int Priority => _currentState == State.Locked ? HIGH_PRIORITY : LOW_PRIORITY;
        public long Id => 0;
        public bool BlocksRaycasts => _currentState == State.Locked;
        public void OnWorldObjectClicked(InputEvent eventData)
        {
            // On the first click the message key is moved out of the shared parameters and cleared
            // there, so the dialog shows the Message text built below. Later clicks reuse the
            // cached key.
            if(_slotLockedDescCacheKey == null)
            {
                //Save the message key, we want to inject the building name instead
                _slotLockedDescCacheKey = _slotLockedDialogParameters.MessageKey;
                _slotLockedDialogParameters.MessageKey = null;
            }
            
            var description = _slotLockedDescCacheKey.Text();

            var mainBaseSlotsGroups = Systems.Get<MillenniumBalancingSystem>().Config.GameConfig.MainBaseSlotsGroups;

            //Get the build requirement.
            var buildRequirementSlotWodId = -1;
            // Finds the group with this decoration's id and takes the TargetWodId of its first
            // slot. With no match or an empty group it stays -1, and with duplicate ids the last
            // match wins.
            for (int i = 0, counti = mainBaseSlotsGroups.Length; i < counti; i++)
            {
                var group = mainBaseSlotsGroups[i];
                if(group.Id == _slotGroup.Id)
                {
                    if (group.Slots.Length > 0) //we have to look at the target of the first slot to get the building to build!
                    {
                        buildRequirementSlotWodId = group.Slots[0].TargetWodId;
                    }
                }
            }

            var buildingsSystem = Systems.Get<MillenniumBuildingSystem>();
            var rquirements = buildingsSystem.GetLockedSlotRequirements(buildRequirementSlotWodId);

            // Only the first requirement is shown, colourised as met or unmet and passed as the
            // argument to the cached key. With none, the key's text without arguments is used.
            if (rquirements != null && rquirements.Length > 0 )
            {
                var requirementSystem = Systems.Get<RequirementsSystem>();
                var unmetDescription = requirementSystem.GetColorizedDescription(rquirements[0], requirementSystem.RequirementMetColor, requirementSystem.RequirementUnmetColor);
                description = _slotLockedDescCacheKey.Text(unmetDescription); //inject curent requirement into main description
            }
            _slotLockedDialogParameters.Message = description;
            
            EventsManager.SendEvent(new OpenGenericDialog(_slotLockedDialogParameters));
        }
        #endregion

        private enum State
        {
            /// <summary>
            /// Locked state, can be clicked to have info about why it is locked
            /// </summary>
            Locked,
            /// <summary>
            /// Requirements are completed, we will show the lock removing animation when dialog manager is not available
            /// </summary>
            WaitingForDialogToBeClosed,
            /// <summary>
            /// Ready to remove the lock by playing animation
            /// </summary>
            Removing,
            /// <summary>
            /// Unlocked, ready to destroy
            /// </summary>
            Unlocked
        }
    }

    /// <summary>
    /// Raised when a slot group unlocks; IsGameStartingUp makes the decoration skip the unlock
    /// animation and destroy itself.
    /// </summary>
    class SlotGroupUnlockedEvent : GameEvent
    {
        public int SlotGroupWodId { get; private set; }
        public bool IsGameStartingUp { get; private set; }
        public SlotGroupUnlockedEvent Set(int id, bool isFirstInitialization) 
        {
            SlotGroupWodId = id;
            IsGameStartingUp = isFirstInitialization;
            return this;
        }
    }
}
