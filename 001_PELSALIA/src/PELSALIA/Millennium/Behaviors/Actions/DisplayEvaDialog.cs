/*
 * Shows a sequence of guidance character messages for the current quest and the configured
 * trigger, one dialog at a time, as a behavior-tree action. OnStart fetches the message set from
 * the guidance system and resets the run state. The first OnUpdate subscribes to dialog-closed
 * events and opens the dialog with message 0. Each close advances the index and either swaps the
 * dialog text or, after the last message, lets OnUpdate report Success. OnEnd drops the
 * subscription.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.GuideTrees;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium.Guidance;
using UnityEngine;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("Eva Display")]
    [TaskDescription("Displays Eva on screen if this specific quest has text to display for the given specific trigger")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}EvaHelp.png")]
    public class DisplayEvaDialog : Action
    {
        #region Inspector variables
         // Point of character message appearance
        public DisplayEvaTrigger DisplayOnTrigger;
        #endregion

        #region Attribute (not serialized)
        // Makes sure if this state has already triggered once in this run, to avoid infinite loops
        private bool _hasTriggeredDuringThisRun = false;
        /// <summary>
        /// Set by the close handler once the index passes the last message; OnUpdate turns it into
        /// Success.
        /// </summary>
        private bool _hasFinishedDisplayingDialogs = false;
        /// <summary>
        /// Index into the message's localization keys; it starts at 0 on each start and only grows
        /// in the close handler.
        /// </summary>
        private int _currentInfoIndex = 0;
        /// <summary>
        /// Null when the guidance system has no message for this quest and trigger, which makes the
        /// task fail.
        /// </summary>
        private IEvaInGuidanceMessage _evaInGuidanceMessage;
        #endregion
        
        private GuidanceSystem _guidanceSystem;

        // Aux
        private bool ShouldTriggerAppearance => _evaInGuidanceMessage != null;

        // Strongly typed properties

        private GuidanceSystem CachedGuidanceSystem
        {
            get
            {
                // Resolved on first use and cached for the rest of the task's lifetime.
                if (_guidanceSystem == null)
                {
                    _guidanceSystem = Systems.Get<GuidanceSystem>();
                }

                return _guidanceSystem;
            }
        }

        public override void OnStart()
        {
            var singleGuide = Owner.GetComponent<SingleGuide>();
            var questLevelWodId = singleGuide.GetCurrentQuestLevelWodId();

            // Read again on every start, so reaching this node later picks up the message for the
            // quest that is current then.
            _evaInGuidanceMessage = CachedGuidanceSystem.GetMessageForTrigger(questLevelWodId, DisplayOnTrigger);
            
            _hasTriggeredDuringThisRun = false;
            _hasFinishedDisplayingDialogs = false;
            _currentInfoIndex = 0;
        }

        public override TaskStatus OnUpdate()
        {
            if (!ShouldTriggerAppearance)
            {
                // With no message for this quest and trigger, the task fails at once and no dialog
                // opens.
                return TaskStatus.Failure;
            }
            
            if (!_hasTriggeredDuringThisRun)
            {
                _hasTriggeredDuringThisRun = true;
                    
                // Removing before adding keeps a single subscription even if one is left over from
                // an earlier run.
                EventsManager.RemoveListener<CharacterMessageDialogClosedEvent>(OnAttemptingToCloseDialog);
                EventsManager.AddListener<CharacterMessageDialogClosedEvent>(OnAttemptingToCloseDialog);
                    
                // Send request to open Sneaky Eva Dialog
                var parameters = CreateParametersForIndex(_currentInfoIndex);
                
                EventsManager.SendEvent(new OpenSneakyDialog().Set(CachedGuidanceSystem.EvaMessageDialogAssetName, parameters));
            }

            // Stays Running while later messages are shown; the close handler drives progress
            // between updates.
            return _hasFinishedDisplayingDialogs ? TaskStatus.Success : TaskStatus.Running;
        }

        public override void OnEnd()
        {
            EventsManager.RemoveListener<CharacterMessageDialogClosedEvent>(OnAttemptingToCloseDialog);
        }

        private CharacterMessageDialogParameters CreateParametersForIndex(int currentInfoIndex)
        {
            var keys = _evaInGuidanceMessage.LocalizationKeys;

            // With MessageCount 3, index 0 is followed but not preceded, index 1 is both, and
            // index 2 is preceded but not followed.
            var parameters = new CharacterMessageDialogParameters()
                .Set(keys[currentInfoIndex],
                    _evaInGuidanceMessage.PoseToDisplay,
                    CharacterMessageDialogParameters.BackgroundClickableState.BackgroundIsClickable)
                .SetPreceddedByMessage(currentInfoIndex > 0)
                .SetFollowedByMessage(currentInfoIndex < _evaInGuidanceMessage.MessageCount - 1);

            // The configured delay applies only to the opening message, and only when it is
            // positive.
            if (currentInfoIndex == 0 && _evaInGuidanceMessage.InitialSecondsDelay > 0)
            {
                parameters.SetDialogInitialDelaySeconds(_evaInGuidanceMessage.InitialSecondsDelay);
            }

            return parameters;
        }

        private void OnAttemptingToCloseDialog(CharacterMessageDialogClosedEvent eventData)
        {
            _currentInfoIndex++;

            // With MessageCount 3, the third close raises the index to 3 and ends the sequence;
            // earlier closes replace the text in the open dialog instead of opening a new one.
            if (_currentInfoIndex >= _evaInGuidanceMessage.MessageCount)
            {
                _hasFinishedDisplayingDialogs = true;
            }
            else
            {
                var parameters = CreateParametersForIndex(_currentInfoIndex);
                
                EventsManager.SendEvent(new ChangeCharacterDialogMessageEvent().Set(parameters));
            }
        }
    }
}
