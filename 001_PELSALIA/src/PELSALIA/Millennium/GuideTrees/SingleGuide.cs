/*
 * Drives one quest guide through a BehaviorTree on the same object, which stays disabled except
 * while a guide is running. BeginRunningGuide ends any run in progress, clears the shared and
 * subclass state, records the quest id, lets the subclass fill its values and only then enables
 * the tree. EndRunningGuide disables the tree, sends highlight events and calls the subclass
 * cleanup. DoesGuideHandle decides from editor fields whether this guide serves a request, and
 * IsAssetValid reports a guide with neither id set.
 */
using BehaviorDesigner.Runtime;
using PELSALIA.Millennium.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.GuideTrees
{
    [RequireComponent(typeof(BehaviorTree))]
    public abstract class SingleGuide : MonoBehaviour, IValidateAssetCallbackReceiver
    {
        /// <summary>
        /// DoesNotCare is 0, the default for a new field, and matches any requested mode. Disabled
        /// turns the guide off for every request.
        /// </summary>
        public enum GuideType
        {
            DoesNotCare = 0,
            Direct,
            StepByStep,
            Disabled
        }
        #region Serialized Private Fields

        [SerializeField,
         Tooltip("Guidance to which this quest corresponds to, mandatory if no questCategoryWodID is present")]
        private WodIdAsset _guidanceWodId;

        [SerializeField,
         Tooltip("Quest category to which this quest corresponds to, mandatory if no guidanceWodId is present")]
        private WodIdAsset _questCategoryWodId;

        [SerializeField, Tooltip("Indicates the mode this guide is run, in case it can be direct or step by step")]
        private GuideType _guideType;

        #endregion

        #region Private Fields

        private int _currentQuestLevelWodId;

        private BehaviorTree _ownBehaviorTree;

        #endregion

        #region Properties

        public Transform TransformToHighlight { get; set; }

        public bool HasCompletedSuccessfully { get; set; }

        public LocalizationKey FailureLocalizationKey { get; set; }

        public string[] FailureLocalizationKeyParams { get; set; }

        #endregion

        #region MonoBehaviour Methods

        private void Awake()
        {
            _ownBehaviorTree = GetComponent<BehaviorTree>();
            // Turned off at once so the tree does not start before BeginRunningGuide enables it.
            _ownBehaviorTree.enabled = false;
            _ownBehaviorTree.ResetValuesOnRestart = false;
        }

        #endregion

        #region Public Methods

        public virtual bool DoesGuideHandle(int guidanceWodId, int questCategoryWodId, GuideType guideType)
        {
            // Both mode and id must match. With _guideType Direct, a request for StepByStep fails,
            // while DoesNotCare passes on mode. The ids then match if either non-null asset equals
            // its argument, since && binds tighter than ||.
            return _guideType != GuideType.Disabled &&
                   (_guideType == GuideType.DoesNotCare || guideType == _guideType) &&
                   (_guidanceWodId != null && _guidanceWodId.Id == guidanceWodId ||
                    _questCategoryWodId != null && _questCategoryWodId.Id == questCategoryWodId);
        }

        public void BeginRunningGuide(int questWodId)
        {
            // Ending first means a run in progress gets its events and OnGuideEnded before its
            // state is wiped.
            EndRunningGuide();

            EventsManager.SendEvent<DisableRecommendedQuestHighlighterEvent>(null);

            ResetInnerValues();

            _currentQuestLevelWodId = questWodId;
            // Base values are reset before BeginGuide so the subclass values set there survive,
            // and the tree is enabled last so it starts with them in place.
            BeginGuide(questWodId);
            _ownBehaviorTree.enabled = true;
        }

        private void ResetInnerValues()
        {
            TransformToHighlight = null;
            HasCompletedSuccessfully = false;
            FailureLocalizationKey = null;
            FailureLocalizationKeyParams = null;

            ResetFields();
        }

        public void EndRunningGuide()
        {
            // Guarded by the tree's enabled flag, so calling this with no active run does nothing
            // and OnGuideEnded runs at most once per run.
            if (_ownBehaviorTree.enabled)
            {
                EventsManager.SendEvent(new RemoveTutorialHighlightEvent());
                EventsManager.SendEvent<EnableRecommendedQuestHighlighterEvent>(null);
                _ownBehaviorTree.enabled = false;

                OnGuideEnded();
            }
        }

        public bool IsAssetValid()
        {
            bool isAssetValid = _guidanceWodId != null || _questCategoryWodId != null;

            if (!isAssetValid)
            {
                Debug.LogError(string.Format("InvalidGuide {0} {1}", _guidanceWodId, _questCategoryWodId), this);
            }

            return isAssetValid;
        }

        public int GetCurrentQuestLevelWodId()
        {
            // This keeps the id of the last started quest, since ending the guide does not clear
            // it.
            return _currentQuestLevelWodId;
        }

        #endregion

        #region Protected Methods

        protected abstract void ResetFields();

        protected abstract void BeginGuide(int questWodId);

        protected abstract void OnGuideEnded();

        #endregion
    }
}
