/*
 * Runs quest-guide tests in sequence as a Unity component, one test per quest level and guidance
 * type. RunWithParameters turns string parameters into filter fields and enables the component;
 * OnEnable then subscribes to guide events and builds the test list, and Update walks a cursor
 * through that list, starting each test and moving on when it reports Completed or Failed. Guide
 * events go only to the test under the cursor. The parameter definitions and name lookups exist
 * only once Initialize's promise resolves after the balancing config downloads. Disabling
 * unsubscribes, stops the current test and clears the list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Opencoding.CommandHandlerSystem;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Quest;
using ElroRia.Millenium.Quest.MetaData;

namespace PELSALIA.Millennium.Automation
{
    public class AutomatedGuideTestRunner : MonoBehaviour, ITestingDomain
    {
        /// <summary>
        /// Name returned by GetDomainName for this testing domain.
        /// </summary>
        private const string QUEST_TESTING_DOMAIN = "QuestBatch";
        private const string PARAMETER_RUN_ALL_QUESTS = "All";
        /// <summary>
        /// Lowercase forms are what parameters are compared against after ToLowerInvariant, so
        /// matching ignores case: "ALL", "All" and "all" all match.
        /// </summary>
        private const string PARAMETER_RUN_ALL_QUESTS_INVARIANT = "all";
        private const string PARAMETER_QUEST_NAME = "quest level/category";
        private const string PARAMETER_GUIDE_TYPE_NAME = "guide type";
        private const string PARAMETER_GUIDE_TYPE_STEP_BY_STEP = "StepByStep";
        /// <summary>
        /// "Both" has no lowercase constant, so it reaches the default branch of
        /// ObtainGuideTypeParameter, which clears the force flag and so runs both types.
        /// </summary>
        private const string PARAMETER_GUIDE_TYPE_STEP_BY_STEP_INVARIANT = "stepbystep";
        private const string PARAMETER_GUIDE_TYPE_DIRECT = "Direct";
        private const string PARAMETER_GUIDE_TYPE_DIRECT_INVARIANT = "direct";
        private const string PARAMETER_GUIDE_TYPE_ALL = "Both";

        /// <summary>
        /// The first entry, "Direct", is the default value advertised for the guide type parameter.
        /// </summary>
        private static readonly string[] PARAMETER_GUIDE_TYPE_SUGGESTIONS = new string[] { PARAMETER_GUIDE_TYPE_DIRECT, PARAMETER_GUIDE_TYPE_STEP_BY_STEP, PARAMETER_GUIDE_TYPE_ALL };
        /// <summary>
        /// This order sets the order within each quest: its Direct test is queued before its
        /// StepByStep test.
        /// </summary>
        private static readonly GuideQuestEvent.GuidanceType[] ALL_GUIDE_TYPES = { GuideQuestEvent.GuidanceType.Direct, GuideQuestEvent.GuidanceType.StepByStep };

        private MillenniumBalancingSystem _millenniumBalancingSystem;
        /// <summary>
        /// Cursor into _guideUnitTestedList; Update and the event handlers act only on the test at
        /// this index, and a value equal to Count means no test is current.
        /// </summary>
        private int _currentTestIndex = 0;
        /// <summary>
        /// Created once by Initialize and resolved by LoadDomainParameters.
        /// </summary>
        private Promise _initializationPromise;
        /// <summary>
        /// Stays null until the config has downloaded and LoadDomainParameters has run.
        /// </summary>
        private ParamInfo[] _domainParameterDefinition;

        private readonly List<GuideUnitTest> _guideUnitTestedList = new List<GuideUnitTest>();
        private bool _isRunningTests = false;

        /// <summary>
        /// Keys are lowercased debug names, filled by LoadDomainParameters and read by
        /// ObtainActionOrQuestParameter.
        /// </summary>
        private readonly Dictionary<string, int> _questCategoryDebugNameToWodId = new Dictionary<string, int>();
        private readonly Dictionary<string, int> _questLevelDebugNameToWodId = new Dictionary<string, int>();

        /// <summary>
        /// Quest level id to test alone; zero means unset, and a nonzero value wins over the
        /// category filter in BeginAutomation.
        /// </summary>
        [SerializeField] private int _forceUniqueQuestWodId = 0;
        [SerializeField] private int _forceByQuestCategoryWodId = 0;
        [Header("Force Guidance Type")]
        [SerializeField] private bool _shouldForceGuidanceType = false;
        [SerializeField] private GuideQuestEvent.GuidanceType _forceOnlyGuidanceType = GuideQuestEvent.GuidanceType.Direct;
        [SerializeField, NotNull] private QuestsMetadata _questsMetadata;

        private void Awake()
        {
            // With the component disabled from the start, automation runs only after something
            // sets enabled to true, normally RunWithParameters.
            enabled = false;
            Initialize();
        }

        private void OnEnable()
        {
            // Listeners go in before the list is built, and OnDisable removes them in the same
            // set.
            AddListeners();
            BeginAutomation();
        }

        private void OnDisable()
        {
            RemoveListeners();
            StopAutomation();
        }

        /// <summary>
        /// Always rebuilds the list from scratch, so every enable starts a fresh run from the first
        /// test.
        /// </summary>
        private void BeginAutomation()
        {
            _guideUnitTestedList.Clear();
            _currentTestIndex = 0;
            // Precedence: a single quest level first, then a category, otherwise every quest level
            // in the metadata.
            if (_forceUniqueQuestWodId != 0)
            {
                ObtainSingleGuideTestFor(_forceUniqueQuestWodId);
            }
            else if (_forceByQuestCategoryWodId != 0)
            {
                ObtainGuidesForQuestCategory(_forceByQuestCategoryWodId);
            }
            else
            {
                ObtainAllGuideTests();
            }

            // The list is empty, for example, when a category matches no quest level; disabling at
            // once then fires OnDisable, whose StopAutomation call returns early on the empty
            // list.
            if(_guideUnitTestedList.Count > 0)
            {
                _isRunningTests = true;
            }
            else
            {
                StopAutomation();
                enabled = false;
            }
        }

        private void ObtainGuidesForQuestCategory(int questCategoryWodId)
        {
            QuestsSystem questsSystem = Systems.Get<QuestsSystem>();
            BaseQuestLevelWod[] allBaseLevelWods = _questsMetadata.BaseQuestLevels;
            List<int> allQuestLevelsOfCategory = new List<int>();
            for (int questLevelIndex = 0; questLevelIndex < allBaseLevelWods.Length; questLevelIndex++)
            {
                BaseQuestLevelWod baseQuestLevelWod = allBaseLevelWods[questLevelIndex];
                // Levels without characteristics are skipped rather than counted in any category.
                BaseQuestCharacteristicsWod characteristics = questsSystem.BaseQuestHandler.GetBaseQuestCharacteristicWod_System(baseQuestLevelWod.Id);
                if (characteristics != null && characteristics.CategoryWodId == questCategoryWodId)
                {
                    allQuestLevelsOfCategory.Add(baseQuestLevelWod.Id);
                }
            }

            ObtainQuests(allQuestLevelsOfCategory);
        }


        private void ObtainSingleGuideTestFor(int questLevelWodId)
        {
            List<int> allQuests = new List<int>() { questLevelWodId };
            ObtainQuests(allQuests);
        }

        private void ObtainAllGuideTests()
        {
            BaseQuestLevelWod[] allQuestLevelWods = _questsMetadata.BaseQuestLevels;
            List<int> allQuestLevelIds = new List<int>(allQuestLevelWods.Length);
            for (int questIndex = 0; questIndex < allQuestLevelWods.Length; questIndex++)
            {
                BaseQuestLevelWod questLevelWod = allQuestLevelWods[questIndex];
                allQuestLevelIds.Add(questLevelWod.Id);
            }

            ObtainQuests(allQuestLevelIds);
        }

        private void ObtainQuests(IList<int> questWodIds)
        {
            for (int questIndex = 0; questIndex < questWodIds.Count; questIndex++)
            {
                int questLevelWodId = questWodIds[questIndex];
                // Example: three quests with no forcing give six tests, q1 Direct, q1 StepByStep,
                // q2 Direct and so on; forcing StepByStep gives three.
                for (int guideTypeIndex = 0; guideTypeIndex < ALL_GUIDE_TYPES.Length; guideTypeIndex++)
                {
                    GuideQuestEvent.GuidanceType guidanceType = ALL_GUIDE_TYPES[guideTypeIndex];
                    if ((!_shouldForceGuidanceType) || (_forceOnlyGuidanceType == guidanceType))
                    {
                        _guideUnitTestedList.Add(new GuideUnitTest(questLevelWodId, guidanceType));
                    }
                }
            }
        }

        /// <summary>
        /// Drives the run one frame at a time while _isRunningTests is set.
        /// </summary>
        private void Update()
        {
            if (_isRunningTests)
            {
                if (_currentTestIndex < _guideUnitTestedList.Count)
                {
                    GuideUnitTest currentGuideUnitTest = _guideUnitTestedList[_currentTestIndex];
                    // Any status other than these three, such as a test in progress, matches no
                    // case, so Update just waits for the next frame.
                    switch (currentGuideUnitTest.GuideStatus)
                    {
                        case GuideUnitTest.Status.NotStarted:
                            LogTestStart(currentGuideUnitTest);
                            currentGuideUnitTest.Start();
                            break;
                        case GuideUnitTest.Status.Completed:
                            RunNextTest();
                            break;
                        case GuideUnitTest.Status.Failed:
                            // After a failure a guidance reset is broadcast before the next test
                            // starts.
                            EventsManager.SendEvent<ResetGuidanceSystemEvent>(null);
                            RunNextTest();
                            break;
                    }
                }
                else
                {
                    // Only reached if the cursor passed the end without RunNextTest disabling the
                    // component.
                    _isRunningTests = false;
                }
            }
        }

        /// <summary>
        /// Advances the cursor and starts the next test in the same frame instead of waiting for
        /// Update's NotStarted case.
        /// </summary>
        private void RunNextTest()
        {
            _currentTestIndex++;
            if (_currentTestIndex < _guideUnitTestedList.Count)
            {
                GuideUnitTest currentGuideUnitTest = _guideUnitTestedList[_currentTestIndex];
                LogTestStart(currentGuideUnitTest);
                currentGuideUnitTest.Start();
            }
            else
            {
                // After the last test, the summary runs and the component is disabled; the
                // resulting OnDisable calls StopAutomation again and finds the list already empty.
                StopAutomation();
                enabled = false;
            }
        }

        private void LogTestStart(GuideUnitTest guideToUnitTest)
        {
        }

        /// <summary>
        /// Ends a run, whether finished or cut short: tallies the results, stops the current test
        /// if any, and empties the list.
        /// </summary>
        private void StopAutomation()
        {
            _isRunningTests = false;
            // Nothing to tally or stop when no tests were queued or the list was already cleared.
            if(_guideUnitTestedList.Count <= 0)
            {
                return;
            }

            int failedTestsCount = 0;
            StringBuilder stringBuilder = new StringBuilder("Failed tests:");
            float totalRuntime = 0f;

            int runTestsCount = _guideUnitTestedList.Count;
            for (int testIndex = 0; testIndex < _guideUnitTestedList.Count; testIndex++)
            {
                GuideUnitTest guideTestUnit = _guideUnitTestedList[testIndex];
                // Runtimes of all tests are summed, including ones that never ran.
                totalRuntime += guideTestUnit.GetRuntimeInSeconds;
                if (guideTestUnit.GuideStatus == GuideUnitTest.Status.Completed)
                {
                    failedTestsCount++;
                }
                else if (guideTestUnit.GuideStatus == GuideUnitTest.Status.Failed)
                {
                    stringBuilder.Append(Constants.Environment.NewLine).Append(guideTestUnit.Name).Append(" [").Append(guideTestUnit.QuestLevelWodId).Append("] (").Append(guideTestUnit.GuidanceTypeName).Append(")");
                }
                else
                {
                    //This is the case the test did not run due early cancel (eg. missing quest, missing guidance, etc) -> Proper tests are not executed;
                    --runTestsCount;
                }
            }

            string failedTestsMessage = (failedTestsCount >= runTestsCount) ? string.Empty : stringBuilder.ToString();

            // The cursor is in range only when the run is cut short, as through StopRunningTest;
            // after a natural finish it equals Count and no test is stopped.
            if (_currentTestIndex < _guideUnitTestedList.Count)
            {
                _guideUnitTestedList[_currentTestIndex].Stop();
            }
            // Once cleared, the handlers' index check against a zero Count drops any late guide
            // events.
            _guideUnitTestedList.Clear();
            _currentTestIndex = 0;
        }

        private void AddListeners()
        {
            EventsManager.AddListener<GuideNotImplementedEvent>(OnGuideNotImplementedEventReceived);
            EventsManager.AddListener<GuideFinishedEvent>(OnGuideFinishedEventReceived);
            EventsManager.AddListener<ShowHighlightEvent>(OnShowHighlightEventReceived);
        }

        private void RemoveListeners()
        {
            EventsManager.RemoveListener<GuideNotImplementedEvent>(OnGuideNotImplementedEventReceived);
            EventsManager.RemoveListener<GuideFinishedEvent>(OnGuideFinishedEventReceived);
            EventsManager.RemoveListener<ShowHighlightEvent>(OnShowHighlightEventReceived);
        }

        /// <summary>
        /// Each handler forwards the event only to the current test and ignores it when no test is
        /// current.
        /// </summary>
        private void OnShowHighlightEventReceived(ShowHighlightEvent eventData)
        {
            if (_currentTestIndex < _guideUnitTestedList.Count)
            {
                _guideUnitTestedList[_currentTestIndex].OnShowHighlightEventReceived(eventData);
            }
        }

        private void OnGuideFinishedEventReceived(GuideFinishedEvent eventData)
        {
            if (_currentTestIndex < _guideUnitTestedList.Count)
            {
                _guideUnitTestedList[_currentTestIndex].OnGuideFinishedEventReceived(eventData);
            }
        }

        private void OnGuideNotImplementedEventReceived(GuideNotImplementedEvent eventData)
        {
            if (_currentTestIndex < _guideUnitTestedList.Count)
            {
                _guideUnitTestedList[_currentTestIndex].OnGuideNotImplementedEventReceived(eventData);
            }
        }

        public string GetDomainName()
        {
            return QUEST_TESTING_DOMAIN;
        }

        public ParamInfo[] GetDomainParameters()
        {
            return _domainParameterDefinition;
        }

        /// <summary>
        /// Ignored while enabled, so a second call cannot restart a run in progress; the filters
        /// are reset first so choices from an earlier run do not carry over.
        /// </summary>
        public void RunWithParameters(object[] parameters)
        {
            if (!enabled)
            {
                _forceUniqueQuestWodId = 0;
                _forceByQuestCategoryWodId = 0;
                _shouldForceGuidanceType = false;
                ObtainActionOrQuestParameter(parameters);
                ObtainGuideTypeParameter(parameters);
                enabled = true;
            }
        }

        /// <summary>
        /// Reads the guidance filter from parameters[1]; missing or empty values leave the force
        /// flag cleared by RunWithParameters.
        /// </summary>
        private void ObtainGuideTypeParameter(IList<object> parameters)
        {
            if (parameters.Count < 2)
            {
                return;
            }

            string guideTypePartialorFullText = System.Convert.ToString(parameters[1]);

            if (string.IsNullOrEmpty(guideTypePartialorFullText))
            {
                return;
            }

            guideTypePartialorFullText = guideTypePartialorFullText.ToLowerInvariant();
            // Example: "Direct" lowers to "direct" and forces Direct only; "Both" or any unknown
            // text clears the flag so both types run.
            switch (guideTypePartialorFullText)
            {
                case PARAMETER_GUIDE_TYPE_DIRECT_INVARIANT:
                    _shouldForceGuidanceType = true;
                    _forceOnlyGuidanceType = GuideQuestEvent.GuidanceType.Direct;
                    break;
                case PARAMETER_GUIDE_TYPE_STEP_BY_STEP_INVARIANT:
                    _shouldForceGuidanceType = true;
                    _forceOnlyGuidanceType = GuideQuestEvent.GuidanceType.StepByStep;
                    break;
                default:
                    _shouldForceGuidanceType = false;
                    break;
            }
        }

        /// <summary>
        /// Reads parameters[0] as "All", a category name or a quest level name, and sets at most
        /// one of the two force ids.
        /// </summary>
        private void ObtainActionOrQuestParameter(IList<object> parameters)
        {
            if (parameters.Count > 0 && parameters[0] != null)
            {
                string actionNameOrQuestCategoryOrLevel = System.Convert.ToString(parameters[0]).ToLowerInvariant();
                // "All" leaves both ids at zero, which BeginAutomation treats as running every
                // quest level.
                if (!PARAMETER_RUN_ALL_QUESTS_INVARIANT.Equals(actionNameOrQuestCategoryOrLevel))
                {
                    int questCategoryOrLevelWodId;
                    // Category names are checked before level names, so a name found in both maps
                    // selects the category; a name in neither leaves both ids zero and so runs all
                    // quests.
                    if (_questCategoryDebugNameToWodId.TryGetValue(actionNameOrQuestCategoryOrLevel, out questCategoryOrLevelWodId))
                    {
                        _forceByQuestCategoryWodId = questCategoryOrLevelWodId;
                    }
                    else if (_questLevelDebugNameToWodId.TryGetValue(actionNameOrQuestCategoryOrLevel, out questCategoryOrLevelWodId))
                    {
                        _forceUniqueQuestWodId = questCategoryOrLevelWodId;
                    }
                }
            }
        }

        /// <summary>
        /// Disabling triggers OnDisable, which unsubscribes and stops the current test through
        /// StopAutomation.
        /// </summary>
        public void StopRunningTest()
        {
            enabled = false;
        }

        /// <summary>
        /// Repeated calls return the same promise, and the config callback is registered only once.
        /// </summary>
        public IPromise Initialize()
        {
            if (_initializationPromise == null)
            {
                _millenniumBalancingSystem = Systems.Get<MillenniumBalancingSystem>();
                _initializationPromise = new Promise();
                _millenniumBalancingSystem.AddOnConfigDownloadedCallback(LoadDomainParameters);
            }
            return _initializationPromise;
        }

        /// <summary>
        /// Rebuilds both name maps and the two parameter definitions from quest metadata, then
        /// resolves the initialization promise.
        /// </summary>
        private void LoadDomainParameters(GameConfigScriptable gameConfigScriptable)
        {
            _questCategoryDebugNameToWodId.Clear();
            _questLevelDebugNameToWodId.Clear();
            int questCategoriesSize = _questsMetadata.QuestCategories.Length;
            BaseQuestLevelWod[] allQuestLevelWods = _questsMetadata.BaseQuestLevels;
            // Layout: slot 0 is "All", then the categories, then the levels; with 2 categories and
            // 3 levels the size is 6, categories at 1-2 and levels at 3-5.
            int suggestionsSize = questCategoriesSize + allQuestLevelWods.Length + 1;
            string[] suggestions = new string[suggestionsSize];
            suggestions[0] = PARAMETER_RUN_ALL_QUESTS;

            for (int questCategoryIndex = 0; questCategoryIndex < questCategoriesSize; questCategoryIndex++)
            {
                QuestCategoryWod questCategoryWod = _questsMetadata.QuestCategories[questCategoryIndex];

                // Lookups use the lowercased name while suggestions keep the original case;
                // Dictionary.Add throws on a repeated key, so two names that differ only in case
                // would stop this method before the promise resolves.
                _questCategoryDebugNameToWodId.Add(questCategoryWod.DebugName.ToLowerInvariant(), questCategoryWod.Id);
                suggestions[questCategoryIndex + 1] = questCategoryWod.DebugName;
            }
            for (int questLevelIndex = 0; questLevelIndex < allQuestLevelWods.Length; questLevelIndex++)
            {
                BaseQuestLevelWod questLevelWod = allQuestLevelWods[questLevelIndex];

                _questLevelDebugNameToWodId.Add(questLevelWod.DebugName.ToLowerInvariant(), questLevelWod.Id);
                suggestions[questCategoriesSize + questLevelIndex + 1] = questLevelWod.DebugName;
            }

            // The first parameter defaults to suggestions[0], "All", so omitting it runs every
            // quest.
            _domainParameterDefinition = new ParamInfo[]
                {
                    new ParamInfo
                        {
                            Type = typeof(string),
                            IsOptional = true,
                            Name = PARAMETER_QUEST_NAME,
                            DefaultValue = suggestions[0],
                            AutoCompleteOptions = suggestions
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
            // Resolving comes last, so callers waiting on the promise see complete parameter
            // definitions and name maps.
            _initializationPromise.Resolve();
        }
    }
}
