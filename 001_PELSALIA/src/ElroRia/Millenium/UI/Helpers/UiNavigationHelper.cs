/*
 * Decides each frame what the Escape key does, based on flags kept current by UI, tutorial and
 * GDPR events and on a stack of visited game states. CheckBackKey is registered with
 * UpdatesManager in Awake. It checks, in order, for a running tutorial, a shown GDPR dialog, an
 * open dialog, an open screen and an earlier game state, and otherwise falls back to a quit
 * confirmation dialog. The stack is reshaped on every GameStateChangedEvent, so stepping back
 * returns to the state visited before the current one.
 */
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Millenium.UI.Helpers
{
    public class UiNavigationHelper : MoonshotsMonoBehaviour
    {
        [SerializeField]
        private GenericDialogData _quitDialogData = null;

        [SerializeField]
        private LocalizationKey _okKey = null;

        [SerializeField]
        private LocalizationKey _cancelKey = null;

        private bool _hasOpenScreens;
        private bool _hasOpenDialogs;
        private bool _tutorialActive;
        private bool _tutorialDialogActive;
        private bool _gdprDialogShowed;

        private Stack<GameStateEnum> _gameStateStack = new Stack<GameStateEnum>();

        private void Awake()
        {
            // Seeding PLAYER_BASE gives the stack a bottom entry that the back key never pops,
            // because it pops only while more than one state remains.
            _gameStateStack.Push(GameStateEnum.PLAYER_BASE);
            AddListeners();
        }

        private void OnDestroy()
        {
            RemoveListeners();
        }

        private void AddListeners()
        {
            UpdatesManager.AddUpdate(CheckBackKey);
            this.Listeners()
                .Add<DialogOpened>(OnDialogOpened)
                .Add<LastDialogClosed>(OnLastDialogClosed)
                .Add<FirstScreenOpened>(OnFirstScreenOpened)
                .Add<LastScreenClosed>(OnLastScreenClosed)
                .Add<GameStateChangedEvent>(OnChangeGameStateEvent)
                .Add<StartTutorialEvent>(OnStartTutorialEvent)
                .Add<TutorialEndedEvent>(OnTutorialEndedEvent)
                .Add<ShowGDPRDialogEvent>(OnShowGDPRDialog)
                .Add<AcceptGDPREvent>(OnAcceptGDPREvent);
        }

        private void OnAcceptGDPREvent(AcceptGDPREvent acceptGdprEvent)
        {
            _gdprDialogShowed = false;
        }

        private void OnShowGDPRDialog(ShowGDPRDialogEvent showGdprDialogEvent)
        {
            _gdprDialogShowed = true;
        }

        private void RemoveListeners()
        {
            UpdatesManager.RemoveUpdate(CheckBackKey);
            this.Listeners().RemoveAll();
        }

        private void OnFirstScreenOpened(FirstScreenOpened eventData)
        {
            _hasOpenScreens = true;
        }

        private void OnLastScreenClosed(LastScreenClosed eventData)
        {
            _hasOpenScreens = false;
        }

        private void OnChangeGameStateEvent(GameStateChangedEvent eventData)
        {
            // Removes the new state and everything pushed after it, then pushes the state again,
            // so no state appears twice. Example: with PLAYER_BASE, A, B and B on top, an event
            // for A pops B and A and then pushes A, leaving PLAYER_BASE, A.
            while (_gameStateStack.Contains(eventData.ActiveGameState))
            {
                _gameStateStack.Pop();
            }

            _gameStateStack.Push(eventData.ActiveGameState);
        }

        private void OnDialogOpened(DialogOpened eventData)
        {
            // Set on every dialog opening but cleared only by LastDialogClosed, so it stays true
            // while any dialog remains open.
            _hasOpenDialogs = true;
        }

        private void OnLastDialogClosed(LastDialogClosed eventData)
        {
            _hasOpenDialogs = false;
        }

        private void OnStartTutorialEvent(StartTutorialEvent eventData)
        {
            _tutorialActive = true;
        }

        private void OnTutorialEndedEvent(TutorialEndedEvent eventData)
        {
            _tutorialActive = false;
        }

        private void CheckBackKey()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // During a tutorial, Escape toggles the tutorial's quit dialog: a second press
                // closes the dialog by name and restores the tutorial overlay.
                if (_tutorialActive)
                {
                    if (_tutorialDialogActive)
                    {
                        EventsManager.SendEvent(new CloseDialog().Set("GenericDialog"));
                        CancelTutorialQuit();
                    }
                    else
                    {
                        // The overlay toggle is sent as false while the quit dialog is up.
                        // CancelTutorialQuit sends it back as true, whether it is called from the
                        // cancel button or from a second Escape.
                        EventsManager.SendEvent(new ToggleTutorialOverlayEvent().Set(false, false));

                        GenericDialogParameters dialogParameters = new GenericDialogParameters(_quitDialogData)
                            .SetButtonTexts(_okKey, _cancelKey)
                            .SetButtonActions(Quit, CancelTutorialQuit);

                        EventsManager.SendEvent(new OpenGenericDialog(dialogParameters));
                        _tutorialDialogActive = true;
                    }
                }
                else if (!_gdprDialogShowed)
                {
                    if (_hasOpenDialogs)
                    {
                        EventsManager.SendEvent<CloseActiveDialog>();
                    }
                    else if (_hasOpenScreens)
                    {
                        EventsManager.SendEvent<CloseActiveScreen>();
                    }
                    else
                    {
                        if (_gameStateStack.Count > 1)
                        {
                            // Drops the current state and asks to return to the one below it. If
                            // that change comes back as a GameStateChangedEvent for the same
                            // state, OnChangeGameStateEvent leaves the stack as it is.
                            _gameStateStack.Pop();
                            EventsManager.SendEvent(new ChangeGameStateEvent().Set(_gameStateStack.Peek()));
                        }
                        else
                        {
                            // With only the seeded state left, Escape offers to quit, and only the
                            // confirm action is given.
                            GenericDialogParameters dialogParameters = new GenericDialogParameters(_quitDialogData)
                                .SetButtonTexts(_okKey, _cancelKey)
                                .SetButtonActions(Quit);

                            EventsManager.SendEvent(new OpenGenericDialog(dialogParameters));
                        }
                    }
                }
            }
        }

        private void Quit()
        {
            Application.Quit();
        }

        private void CancelTutorialQuit()
        {
            EventsManager.SendEvent(new ToggleTutorialOverlayEvent().Set(true, false));

            _tutorialDialogActive = false;
        }
    }
}
