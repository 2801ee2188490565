/*
 * Shows a character message with a pose and waits for the dialog to close before ending. With no
 * preceding message it opens the dialog asset by name. Otherwise it sends a message-change event
 * instead of opening a new dialog, delayed by two frames. In both cases background clicks are set
 * not to act, and the preceded and followed flags are passed along.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/CharacterDialogTutorialInstruction")]
    public class CharacterDialogTutorialInstruction : TutorialInstruction
    {
        [SerializeField]
        private AssetReference              _characterDialog;

        [SerializeField]
        private LocalizationKey             _message;

        [SerializeField]
        private CharacterMessagePose        _pose;

        [SerializeField]
        private bool _precededByMessage;

        [SerializeField]
        private bool _followedByMessage;
     
        public override void Begin()
        {

            var characterMessageDialogParameters = new CharacterMessageDialogParameters().Set(_message, _pose,
                CharacterMessageDialogParameters.BackgroundClickableState.BackgroundDoesNotClick)
                                                                                         .SetPreceddedByMessage(
                                                                                             _precededByMessage)
                                                                                         .SetFollowedByMessage(
                                                                                             _followedByMessage);
            if (!_precededByMessage)
            {
                EventsManager.SendEvent(new OpenDialog().Set(_characterDialog.AssetName,
                                                             characterMessageDialogParameters));
            }
            else
            {
                void OpenNewMessage() =>
                    EventsManager.SendEvent(
                    new ChangeCharacterDialogMessageEvent().Set(characterMessageDialogParameters));
                // Promise.Resolved starts from an already completed promise, so the only delay is
                // the two-frame wait.
                Promise.Resolved().WaitFrames(2).Then(OpenNewMessage);
            }

            // The close listener is added after the open or change request. Any
            // CharacterMessageDialogClosedEvent removes the listener and ends the step.
            EventsManager.AddListener<CharacterMessageDialogClosedEvent>(OnDialogClosed, this);
        }

        private void OnDialogClosed(CharacterMessageDialogClosedEvent eventData)
        {
            EventsManager.RemoveListener<CharacterMessageDialogClosedEvent>(OnDialogClosed);
            End();
        }
    }
}
