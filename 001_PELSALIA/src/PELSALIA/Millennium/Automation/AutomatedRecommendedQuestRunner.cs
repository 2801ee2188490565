/*
 * Drives an automated run through the game's recommended quests as a per-frame state machine,
 * exposed as the "Quest" testing domain. RunWithParameters stores the quest count and guidance
 * mode and enables the component, and OnEnable subscribes to guide and UI events and moves the
 * state to TryingToRunNextQuest. Update then starts a GuideUnitTest for the first recommended
 * quest and polls it until it finishes. It waits, skips every hard-currency-skippable active task,
 * waits again and reads the next recommendation, retrying the same quest when the recommendation
 * has not moved on. Event handlers forward guide events to the current test and close reward,
 * level-up, character-message and alliance popups, and disabling on success, failure or stop
 * unsubscribes and clears the collected tests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.ElroRia.Millenium.Scripts.Hero.UI.Widgets;
using ElroRia.Millenium.Quest;
using ElroRia.Millenium.Tasks;
using ElroRia.Moonshots.Shared;
using Opencoding.CommandHandlerSystem;
using Opencoding.Console;
using UnityEngine;

namespace PELSALIA.Millennium.Automation
{
    /// <summary>
    /// AutomatedTestLauncher collects ITestingDomain components with GetComponents, so this runner
    /// is only picked up when it sits on the launcher's GameObject.
    /// </summary>
    public class AutomatedRecommendedQuestRunner : MonoBehaviour, ITestingDomain
    {
        private const string PARAMETER_GUIDE_TYPE_NAME = "guide type";
        private const string PARAMETER_QUEST_COUNT = "quest count";
        private const string QUEST_TESTING_DOMAIN = "Quest";
        private const string PARAMETER_GUIDE_TYPE_STEP_BY_STEP = "StepByStep";
        /// <summary>
        /// Lowercase form of the step-by-step name, compared with input after ToLowerInvariant so
        /// any casing of StepByStep selects that mode.
        /// </summary>
        private const string PARAMETER_GUIDE_TYPE_STEP_BY_STEP_INVARIANT = "stepbystep";
        private const string PARAMETER_GUIDE_TYPE_DIRECT = "Direct";

        /// <summary>
        /// The first entry, Direct, is also the default value of the guide type parameter, so the
        /// order matters.
        /// </summary>
        private static readonly string[] PARAMETER_GUIDE_TYPE_SUGGESTIONS = new[]
        {
            PARAMETER_GUIDE_TYPE_DIRECT,
            PARAMETER_GUIDE_TYPE_STEP_BY_STEP
        };

        /// <summary>
        /// Pause after a guide succeeds and before tasks are sped up, counted down frame by frame
        /// in _waitForSeconds.
        /// </summary>
        private const float SECONDS_WAIT_AFTER_COMPLETING_SINGLE_GUIDE = .7f;
        /// <summary>
        /// One entry per started guide; a retried quest's entry is removed and replaced, so Count
        /// is both the number of kept runs and the index the next test gets.
        /// </summary>
        private readonly IList<GuideUnitTest> _guideUnitTestedList = new List<GuideUnitTest>();
        /// <summary>
        /// Cached so every close retry reuses one one-second wait object; the screen wait below
        /// works the same way.
        /// </summary>
        private readonly WaitForSeconds _waitForClosingDialog = new WaitForSeconds(1f);

        private readonly WaitForSeconds _waitForClosingScreen = new WaitForSeconds(1f);

        private QuestsSystem _questsSystem;

        private MillenniumTaskSystem _taskSystem;

        /// <summary>
        /// Target number of guides to complete; RunWithParameters overwrites the serialized value.
        /// </summary>
        [SerializeField] private int _amountOfQuests;
        /// <summary>
        /// Quest id of the last started test, compared with the current recommendation to tell
        /// whether the game moved on to a new quest.
        /// </summary>
        private int _currentRecommendedQuestWodId;

        /// <summary>
        /// Index of the test that Update polls and that guide events are forwarded to;
        /// StartNextRecommendedQuest sets it to the list count before adding.
        /// </summary>
        private int _currentTestIndex;

        [SerializeField] [ReadOnly] private RunnerState _runnerState;

        [SerializeField] private GuideQuestEvent.GuidanceType _runInGuidanceMode;
        /// <summary>
        /// Loop counter for CloseEvaDialog, lowered by OnChangeCharacterDialogMessageEvent.
        /// </summary>
        private int _receivedResponseForClosedDialogCount;

        /// <summary>
        /// Remaining seconds of whichever wait state is active; both wait states share this field.
        /// </summary>
        private float _waitForSeconds;

        /// <summary>
        /// Update moves through TryingToRunNextQuest, WaitingForGuideToComplete,
        /// WaitingAfterGuideCompleted, FinishingAllTasks, WaitingAfterFinishingAllTasks and back to
        /// TryingToRunNextQuest; NotStarted is idle and also makes the dialog and screen handlers
        /// ignore events.
        /// </summary>
        private enum RunnerState
        {
            NotStarted,
            WaitingForGuideToComplete,
            WaitingAfterGuideCompleted,
            FinishingAllTasks,
            WaitingAfterFinishingAllTasks,
            TryingToRunNextQuest
        }
        #region ITestingDomain


        public string GetDomainName()
        {
            return QUEST_TESTING_DOMAIN;
        }

        /// <summary>
        /// The order must match the readers: the quest count is read from index 0 and the guide
        /// type from index 1.
        /// </summary>
        public ParamInfo[] GetDomainParameters()
        {
            return new ParamInfo[]
            {
                new ParamInfo
                {
                    Type = typeof(int),
                    IsOptional = true,
                    Name = PARAMETER_QUEST_COUNT,
                    DefaultValue = 1,
                    AutoCompleteOptions = new string[0]
                },
                new ParamInfo
                {
                    Type = typeof(string),
                    IsOptional = true,
                    Name = PARAMETER_GUIDE_TYPE_NAME,
                    DefaultValue = PARAMETER_GUIDE_TYPE_SUGGESTIONS[0],
                    AutoCompleteOptions = PARAMETER_GUIDE_TYPE_SUGGESTIONS
                }
            };
        }

        public void RunWithParameters(object[] parameters)
        {
            // A run in progress is left alone; parameters are only taken while the component is
            // idle.
            if (enabled) { return; }

            _amountOfQuests = GetAmountOfQuestsToRun(parameters);
            _runInGuidanceMode = GetGuidanceModeToRun(parameters);

            _currentTestIndex = 0;
            _currentRecommendedQuestWodId = 0;

            // Enabling fires OnEnable, which subscribes and starts the state machine, so the
            // fields above have to be set first.
            enabled = true;
        }

        /// <summary>
        /// Matches ignoring case: StepByStep or stepbystep gives StepByStep, while a missing, null,
        /// empty or any other value, Direct included, falls back to Direct.
        /// </summary>
        private GuideQuestEvent.GuidanceType GetGuidanceModeToRun(object[] parameters)
        {
            if (parameters.Length > 1)
            {
                var guidanceModeString = Convert.ToString(parameters[1]);
                if (!string.IsNullOrEmpty(guidanceModeString))
                {
                    guidanceModeString = guidanceModeString.ToLowerInvariant();
                    switch (guidanceModeString)
                    {
                        case PARAMETER_GUIDE_TYPE_STEP_BY_STEP_INVARIANT:
                            return GuideQuestEvent.GuidanceType.StepByStep;
                    }
                }
            }

            return GuideQuestEvent.GuidanceType.Direct;
        }

        /// <summary>
        /// Console arguments arrive as objects such as the string "3", which Convert.ToInt32 turns
        /// into 3; a non-numeric string makes it throw, and no argument means one quest.
        /// </summary>
        private int GetAmountOfQuestsToRun(object[] parameters)
        {
            if (parameters.Length > 0)
            {
                return Convert.ToInt32(parameters[0]);
            }

            return 1;
        }

        public void StopRunningTest()
        {
            // Setting NotStarted before disabling stops Update and the popup handlers; OnDisable
            // then unsubscribes and clears the tests.
            _runnerState = RunnerState.NotStarted;
            enabled = false;
        }

        /// <summary>
        /// Needs no setup, so it returns an already resolved promise and does not hold up the
        /// launcher's command registration.
        /// </summary>
        public IPromise Initialize()
        {
            var promise = new Promise();
            promise.Resolve();
            return promise;
        }

        #endregion

        #region MonoBehaviour messages

        private void Awake()
        {
            // Keeps the runner idle until RunWithParameters enables it.
            enabled = false;
        }

        private void OnEnable()
        {
            AddListeners();
            BeginAutomation();
        }

        private void BeginAutomation()
        {
            _currentTestIndex = 0;
            _waitForSeconds = 0f;
            _guideUnitTestedList.Clear();
            _questsSystem = Systems.Get<QuestsSystem>();
            _taskSystem = Systems.Get<MillenniumTaskSystem>();
            // The console stays hidden for the run and is shown again when the run succeeds or
            // fails.
            DebugConsole.IsVisible = false;

            // Paired with SpawnAssistanceTriggersEvent in StopAutomation, so assistance triggers
            // are cleared only while a run is active.
            EventsManager.SendEvent<ClearAssistanceTriggersEvent>(null);
            _runnerState = RunnerState.TryingToRunNextQuest;
        }

        private void OnDisable()
        {
            RemoveListeners();
            StopAutomation();
        }

        #endregion

        #region Automation

        private void Update()
        {
            switch (_runnerState)
            {
                case RunnerState.NotStarted:
                    break;
                case RunnerState.WaitingForGuideToComplete:
                    var guideUnitTest = _guideUnitTestedList[_currentTestIndex];

                    // Any status other than Completed or Failed keeps polling on the next frame.
                    switch (guideUnitTest.GuideStatus)
                    {
                        case GuideUnitTest.Status.Completed:
                            if (guideUnitTest.CompletedSuccessfully)
                            {
                                // With 3 quests requested, the run ends when the test at index 2
                                // completes; earlier successes go on to the wait states.
                                if (_currentTestIndex >= _amountOfQuests - 1)
                                {
                                    DebugConsole.IsVisible = true;
                                    StopRunningTest();
                                }
                                else
                                {
                                    _waitForSeconds = SECONDS_WAIT_AFTER_COMPLETING_SINGLE_GUIDE;
                                    _runnerState = RunnerState.WaitingAfterGuideCompleted;
                                }
                            }
                            else
                            {
                                // A guide that completed without success is handled like a failed
                                // one.
                                FailAutomation();
                            }
                            break;
                        case GuideUnitTest.Status.Failed:
                            FailAutomation();
                            break;
                    }
                    break;
                case RunnerState.WaitingAfterGuideCompleted:
                    // Counts the 0.7 s pause down by frame time, about 42 frames at 60 fps.
                    _waitForSeconds -= Time.deltaTime;

                {
                    if (_waitForSeconds <= 0f)
                    {
                        _runnerState = RunnerState.FinishingAllTasks;
                    }
                }
                    break;
                case RunnerState.FinishingAllTasks:
                    TrySpeedUpAllTasks();
                    // After the skip, a longer pause runs before the next recommendation is read.
                    _waitForSeconds = SECONDS_WAIT_UNTIL_FINISH_TASKS;
                    _runnerState = RunnerState.WaitingAfterFinishingAllTasks;
                    break;
                case RunnerState.WaitingAfterFinishingAllTasks:
                    _waitForSeconds -= Time.deltaTime;

                {
                    if (_waitForSeconds <= 0f)
                    {
                        _runnerState = RunnerState.TryingToRunNextQuest;
                    }
                }
                    break;
                case RunnerState.TryingToRunNextQuest:
                {
                    var firstRecommendedQuestLevelWodId =
                        _questsSystem.BaseQuestHandler.GetFirstRecommendedQuestLevelWodId();
                    // A new test starts when nothing has run yet or the recommendation moved to
                    // another quest; the same id means the last quest did not advance, so its
                    // entry is dropped and it runs again.
                    if (_guideUnitTestedList.Count == 0 || firstRecommendedQuestLevelWodId != _currentRecommendedQuestWodId)
                    {
                        StartNextRecommendedQuest(firstRecommendedQuestLevelWodId);
                    }
                    else
                    {
                        // retesting current quest (error or no completion)
                        _guideUnitTestedList.RemoveAt(_currentTestIndex--);
                        // StartNextRecommendedQuest resets the index to the shorter Count, so the
                        // retry takes the removed entry's place: with 3 entries at index 2, the
                        // entry is removed and the new test is added at index 2.
                        StartNextRecommendedQuest(_currentRecommendedQuestWodId);
                    }

                    _runnerState = RunnerState.WaitingForGuideToComplete;
                }
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private const float SECONDS_WAIT_UNTIL_FINISH_TASKS = 3.3f;

        private void TrySpeedUpAllTasks()
        {
            // Only tasks that implement IHardCurrencySkippableTask are skipped; other tasks are
            // left running.
            foreach (var task in _taskSystem.GetAllActiveTasks())
            {
                var skippableTask = task as IHardCurrencySkippableTask;
                if ((skippableTask != null))
                    skippableTask.HardCurrencySkip();
            }
        }

        private void FailAutomation()
        {
            // The failing test is the last one added, since StartNextRecommendedQuest appends each
            // new test at the end.
            var guideUnitTest = _guideUnitTestedList[_guideUnitTestedList.Count - 1];
            // Quest 12 ending with the message "No highlight found" gives
            // Quest12_no_highlight_found.png.
            Application.CaptureScreenshot(
                string.Format("Quest{0}_{1}.png", guideUnitTest.QuestLevelWodId,
                    ToUnderscoreCase(guideUnitTest.TerminationMessage)));

            DebugConsole.IsVisible = true;
            // Disabling runs OnDisable, which unsubscribes, resets the state and clears the test
            // list.
            enabled = false;
        }

        private static string ToUnderscoreCase(string str)
        {
            // Only spaces are replaced; any other characters of the message stay in the file name.
            var s = str.ToLower();
            return s.Replace(' ', '_');
        }

        private void StartNextRecommendedQuest(int firstRecommendedQuestLevelWodId)
        {
            _waitForSeconds = 0f;
            _currentTestIndex = _guideUnitTestedList.Count;

            // Once the requested count is reached, no further test is added.
            if (_currentTestIndex < _amountOfQuests)
            {
                _currentRecommendedQuestWodId = firstRecommendedQuestLevelWodId;
                var guideUnitTest = new GuideUnitTest(_currentRecommendedQuestWodId, _runInGuidanceMode);
                _guideUnitTestedList.Add(guideUnitTest);
                guideUnitTest.Start();
            }
        }

        private void StopAutomation()
        {
            EventsManager.SendEvent<SpawnAssistanceTriggersEvent>(null);
            _runnerState = RunnerState.NotStarted;
            _guideUnitTestedList.Clear();
        }

        #endregion

        #region event receivers

        /// <summary>
        /// Each subscription here has a match in RemoveListeners, which OnDisable calls, so no
        /// handler stays registered after a run.
        /// </summary>
        private void AddListeners()
        {
            EventsManager.AddListener<GuideNotImplementedEvent>(OnGuideNotImplementedEventReceived);
            EventsManager.AddListener<GuideFinishedEvent>(OnGuideFinishedEventReceived);
            EventsManager.AddListener<ShowHighlightEvent>(OnShowHighlightEventReceived);
            EventsManager.AddListener<OpenScreen>(OnOpenScreenReceived);
            EventsManager.AddListener<OpenSneakyDialog>(OnOpenSneakyDialogReceived);
            EventsManager.AddListener<OpenDialog>(OnOpenDialogReceived);
        }

        private void RemoveListeners()
        {
            EventsManager.RemoveListener<GuideNotImplementedEvent>(OnGuideNotImplementedEventReceived);
            EventsManager.RemoveListener<GuideFinishedEvent>(OnGuideFinishedEventReceived);
            EventsManager.RemoveListener<ShowHighlightEvent>(OnShowHighlightEventReceived);
            EventsManager.RemoveListener<OpenScreen>(OnOpenScreenReceived);
            EventsManager.RemoveListener<OpenSneakyDialog>(OnOpenSneakyDialogReceived);
            EventsManager.RemoveListener<OpenDialog>(OnOpenDialogReceived);
        }

        private void OnOpenSneakyDialogReceived(OpenSneakyDialog eventData)
        {
            if (eventData != null)
                TryToCloseDialogWhenRelevant(eventData.Model, eventData.WidgetId);
        }

        private void OnOpenDialogReceived(OpenDialog eventData)
        {
            if (eventData != null)
                TryToCloseDialogWhenRelevant(eventData.Model, eventData.WidgetId);
        }

        private void TryToCloseDialogWhenRelevant(object eventDataModel, string widgetId)
        {
            // Popups are only closed while a run is active.
            if (_runnerState == RunnerState.NotStarted)
            {
                return;
            }

            // Reward dialogs and the hero level-up dialog, matched by widget id ignoring case,
            // close directly; character message dialogs first need their message chain ended; any
            // other dialog is left open.
            if (eventDataModel is OneTimeRewardDialogParameters
                || string.Equals(typeof(HeroLevelUpDialog).Name, widgetId, StringComparison.OrdinalIgnoreCase))
            {
                StartCoroutine(CloseDialog(widgetId));
            }
            else if (eventDataModel is CharacterMessageDialogParameters)
            {
                StartCoroutine(CloseEvaDialog(widgetId));
            }
        }

        private IEnumerator CloseEvaDialog(string widgetId)
        {
            //Fix endless loop when dialog competes with closing itself via actions and follow up dialogs
            EventsManager.AddListener<ChangeCharacterDialogMessageEvent>(OnChangeCharacterDialogMessageEvent);
            _receivedResponseForClosedDialogCount = 0;

            // Each pass sends one closed event and waits a frame; a
            // ChangeCharacterDialogMessageEvent in that frame lowers the counter to 0 and repeats
            // the loop, so it ends only after a frame with no further message.
            while (_receivedResponseForClosedDialogCount == 0)
            {
                _receivedResponseForClosedDialogCount++;
                EventsManager.SendEvent<CharacterMessageDialogClosedEvent>(null);
                yield return null;
            }

            EventsManager.RemoveListener<ChangeCharacterDialogMessageEvent>(OnChangeCharacterDialogMessageEvent);

            yield return CloseDialog(widgetId);
        }

        private void OnChangeCharacterDialogMessageEvent(ChangeCharacterDialogMessageEvent eventData)
        {
            _receivedResponseForClosedDialogCount--;
        }

        private IEnumerator CloseDialog(string widgetId)
        {
            // from time to time the dialog may stay open, so we send the close event multiple times
            var closeDialogEvent = new CloseDialog().Set(widgetId);
            EventsManager.SendEvent(closeDialogEvent);
            // One immediate send plus four more at one-second intervals, five close events over
            // about four seconds.
            for (var i = 0; i < 4; i++)
            {
                yield return _waitForClosingDialog;
                EventsManager.SendEvent(closeDialogEvent);
            }
        }

        private void OnOpenScreenReceived(OpenScreen eventData)
        {
            if (_runnerState == RunnerState.NotStarted)
            {
                return;
            }

            // Only the incentivized alliance screen is closed, after a one-second delay.
            if (eventData.Parameters is IncentivizedAllianceScreenParameters)
            {
                StartCoroutine(CloseScreen());
            }
        }

        private IEnumerator CloseScreen()
        {
            yield return _waitForClosingScreen;
            // Closes whichever screen is active when the delay ends.
            EventsManager.SendEvent<CloseActiveScreen>(null);
        }

        private void OnShowHighlightEventReceived(ShowHighlightEvent eventData)
        {
            // Skips events that arrive when no test exists at the current index.
            if (_currentTestIndex < _guideUnitTestedList.Count)
            {
                _guideUnitTestedList[_currentTestIndex].OnShowHighlightEventReceived(eventData);
            }
        }

        private void OnGuideFinishedEventReceived(GuideFinishedEvent eventData)
        {
            if (_currentTestIndex < _guideUnitTestedList.Count)
            {
                var guideUnitTest = _guideUnitTestedList[_currentTestIndex];
                // Finish events for other quests are ignored so they cannot complete the current
                // test.
                if (guideUnitTest.QuestLevelWodId == eventData.QuestLevelWodId)
                {
                    guideUnitTest.OnGuideFinishedEventReceived(eventData);
                }
            }
        }

        private void OnGuideNotImplementedEventReceived(GuideNotImplementedEvent eventData)
        {
            if (_currentTestIndex < _guideUnitTestedList.Count)
            {
                _guideUnitTestedList[_currentTestIndex].OnGuideNotImplementedEventReceived(eventData);
            }
        }

        #endregion
    }
}
