#if GUIDANCE_AUTOMATION
using System.Collections;
using ElroRia.Millenium.Inputs.World;
using ElroRia.Millenium.Quest;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PELSALIA.Millennium.Automation
{
    // Represents a Single Off Guide for an specific user
    public class GuideUnitTest
    {
        public enum Status
        {
            NotStarted,
            Started,
            Completed,
            Failed
        }
        
        // A bit higher then the max time of a message in the tooltip
        // We do this to not bless fast taps. All guides needs at least this amount of contact with hand to highlight
        private const float HIGHLIGHT_SECONDS_TO_WAIT = 0.5f; 
        // The time we wait before tapping each possible component
        // Let the user time to read the message
        private const float SECONDS_TO_WAIT = 0.4f; 
        
        // Periods where no Highlight is found until we timeout
        private const int MAX_WAITING_PERIODS = 15; 
        
        private static readonly WaitForSeconds WAIT_FOR_HIGHLIGHT_SECONDS = new(HIGHLIGHT_SECONDS_TO_WAIT);
        private static readonly WaitForSeconds WAIT_FOR_SECONDS = new(SECONDS_TO_WAIT);
        private static readonly WaitForEndOfFrame WAIT_END_OF_FRAME = new();
        
        private Status _status = Status.NotStarted;
        private string _terminationMessage = string.Empty;
        
        private Coroutine _coroutine;
        private Transform _transformToTap;
        
        public bool CompletedSuccessfully;

        private int _periodsSinceLastHighlightFound;
        
        private QuestsSystem _questsSystem;
        private UpdatesSystem _updatesSystem;

        private float _startingTimeSeconds;
        private float _endingTimeSeconds;

        internal GuideUnitTest(int questLevelWodId, GuideQuestEvent.GuidanceType guideType)
        {
            QuestLevelWodId = questLevelWodId;
            GuidanceType = guideType;

            _questsSystem = Systems.Get<QuestsSystem>();
            _updatesSystem = Systems.Get<UpdatesSystem>();
        }

        internal int QuestLevelWodId { get; private set; }
        internal GuideQuestEvent.GuidanceType GuidanceType { get; private set; }

        public Status GuideStatus => _status;
        public string Name => _questsSystem.BaseQuestHandler.GetDebugName(QuestLevelWodId);
        public string TerminationMessage => _terminationMessage;
        public string GuidanceTypeName => System.Enum.GetName(typeof(GuideQuestEvent.GuidanceType), GuidanceType);
        public float GetRuntimeInSeconds => _endingTimeSeconds - _startingTimeSeconds;

        public void Start()
        {
            _status = Status.Started;
            _startingTimeSeconds = Time.realtimeSinceStartup;
            _coroutine = _updatesSystem.StartCoroutine(SearchForHighlight()); // Avoid StaticCodeAnalysisRule
        }

        private IEnumerator SearchForHighlight()
        {
            yield return WAIT_END_OF_FRAME;
            
            EventsManager.SendEvent(new GuideQuestEvent().Set(QuestLevelWodId, GuidanceType));
            
            do
            {
                yield return WAIT_FOR_SECONDS;

                var hasFoundView = false;
                var transformToTap = UnregisterTransformToTap();

                if (transformToTap != null)
                {
                    if (IsTransformUi(transformToTap))
                    {
                        yield return WAIT_FOR_HIGHLIGHT_SECONDS;
                        
                        TapOnUiTransform(transformToTap);
                    }
                    else
                    {
                        TapOn3DTransform(transformToTap);
                    }

                    hasFoundView = true;
                }
                
                if (hasFoundView)
                {
                    _periodsSinceLastHighlightFound = 0;
                }
                
            } while (_periodsSinceLastHighlightFound++ < MAX_WAITING_PERIODS);

            // This is a guide failure, not a system failure
            FailTest("Highlight not found");
        }

        private void TapOn3DTransform(Component transformToTap)
        {
            var worldObjectClickable = transformToTap.gameObject.GetComponent<IWorldObjectClickable>()
                                       ?? transformToTap.gameObject.GetComponentInParent<IWorldObjectClickable>();

            worldObjectClickable?.OnWorldObjectClicked(new InputEvent(EventSystem.current, default));
        }
        
        private void TapOnUiTransform(Transform transformToTap)
        {
            var hasButton = transformToTap.GetComponentInChildren<HasButton>();
            var mainTransform = hasButton != null ? hasButton.GetButton().transform : transformToTap;
            
            var pointerEvent = new PointerEventData(EventSystem.current);
    
            // Why it's necessary to run all those events individually? Friendly fire...
            ExecuteEvents.Execute(mainTransform.gameObject, pointerEvent, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.Execute(mainTransform.gameObject, pointerEvent, ExecuteEvents.pointerClickHandler);
            ExecuteEvents.Execute(mainTransform.gameObject, pointerEvent, ExecuteEvents.pointerEnterHandler);
            ExecuteEvents.Execute(mainTransform.gameObject, pointerEvent, ExecuteEvents.pointerDownHandler);
        }

        private bool IsTransformUi(Transform transformToTap)
        {
            return transformToTap is RectTransform;
        }

        private Transform UnregisterTransformToTap()
        {
            var value = _transformToTap;

            _transformToTap = null;

            return value;
        }

        public void Stop()
        {
            FailTest("Test unfinished");
        }

        public void OnShowHighlightEventReceived(ShowHighlightEvent eventData)
        {
            _transformToTap = eventData.Target;
        }

        public void OnGuideFinishedEventReceived(GuideFinishedEvent eventData)
        {
            if (_status == Status.Started)
            {
                var reasonAsString = (eventData.FailureReasonKey != null)
                    ? Systems.Get<LocalizationSystem>().Text(eventData.FailureReasonKey)
                    : "Guide finished"; 
                
                CompletedSuccessfully = eventData.DidGuideSucceed;
                SucceedTest(reasonAsString);
            }
        }

        public void OnGuideNotImplementedEventReceived(GuideNotImplementedEvent eventData)
        {
            // Behavior tree end because something on the server or the client has motivated it. Hard to tell.
            // It is considered a potential issue. It can be because it's a poorly implemented guide, blocker, server issue or simply because it's not implemented
            // Either way we mark it as a success to avoid stopping the test.
            SucceedTest("Guide is not implemented");
        }

        private void SucceedTest(string reason)
        {
            _status = Status.Completed;
            _terminationMessage = reason;
            OnTestFinished();
        }

        private void FailTest(string reason)
        {
            _status = Status.Failed;
            _terminationMessage = reason;
            OnTestFinished();
        }

        private void OnTestFinished()
        {
            _endingTimeSeconds = Time.realtimeSinceStartup;
            
            if (_coroutine != null)
            {
                _updatesSystem.StopCoroutine(_coroutine);
            }
        }
    }
}
#endif
