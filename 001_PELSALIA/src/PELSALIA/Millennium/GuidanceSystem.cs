/*
 * Routes quest guidance requests to guide instances and falls back to GoTo navigation when no
 * guide applies. AwakeSystem subscribes to GuideQuestEvent and ResetGuidanceSystemEvent on
 * EventsManager and OnDestroy unsubscribes both, so AwakeSystem must run before any event can
 * arrive. A GuideQuestEvent builds the guide instances on first use, stops every running guide,
 * resolves the quest's category and guidance ids through QuestsSystem and starts the first guide
 * that claims them. The class also answers lookups of Eva messages by quest level id and trigger
 * from its configured assets.
 */
using BehaviorDesigner.Runtime;
using PELSALIA.Millennium.GuideTrees;
using PELSALIA.Millennium.Guidance;
using ElroRia.Millenium.Quest;
using ElroRia.Millenium.Quest.MetaData;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PELSALIA.Millennium
{
    public class GuidanceSystem : MonoBehaviour, ISystem, IValidateAssetCallbackReceiver
    {
        #region Fields
        /// <summary>
        /// Prefabs cloned one-for-one into _guideInstances; their order decides which guide wins
        /// when several could handle the same quest.
        /// </summary>
        [SerializeField]
        [Tooltip("List of guides to handle")]
        private SingleGuide[] _guidePrefabs;
 
        [Header("Eva in guidance")]
        [SerializeField]
        private ScriptableEvaTriggerInGuidance[] _evaTriggersInGuidanceArray;
        [SerializeField]
        [NotNull]
        private AssetReference _evaMessageDialog;
        #endregion

        #region Properties
        public string EvaMessageDialogAssetName => _evaMessageDialog.AssetName;
        #endregion
        
        #region Members
        /// <summary>
        /// Stays null until the first GuideQuestEvent, then holds one instance per prefab in prefab
        /// order.
        /// </summary>
        private SingleGuide[] _guideInstances;
        #endregion
        
        #region ISystem
        ///<inheritdoc cref="ISystem"/>
        public void AwakeSystem()
        {
            AddListeners();
        }
        ///<inheritdoc cref="ISystem"/>
        public void PostAwakeSystem()
        {
        }
        #endregion
        
        #region Unity Lifecycle
        private void OnDestroy()
        {
            EventsManager.RemoveListener<GuideQuestEvent>(this.OnGuideQuestEvent);
            EventsManager.RemoveListener<ResetGuidanceSystemEvent>(this.OnResetGuidanceSystemEventReceived);
        }
        #endregion

        #region Events/Handlers
        private void AddListeners()
        {
            EventsManager.AddListener<GuideQuestEvent>(this.OnGuideQuestEvent);
            EventsManager.AddListener<ResetGuidanceSystemEvent>(this.OnResetGuidanceSystemEventReceived);
        }

        private void OnGuideQuestEvent(GuideQuestEvent eventData)
        {
            var questLevelWodId = eventData.QuestLevelWodId;
            // Lazy creation means the prefabs are instantiated only when guidance is first
            // requested, not at system startup.
            if (_guideInstances == null)
                this.RebuildGuides();

            // Every guide is ended before a new one is chosen, so a previously running guide stops
            // even when this request ends in the fallback.
            for (var i = 0; i < this._guideInstances.Length; i++)
            {
                var guide = this._guideInstances[i];
                guide.EndRunningGuide();
            }
            
            var questSystem = Systems.Get<QuestsSystem>();
            var questHandler = questSystem.BaseQuestHandler;
            BaseQuestCharacteristicsWod baseQuestLineWod = questHandler.GetBaseQuestCharacteristicWod_System(questLevelWodId);
            // Without characteristics for this quest level there are no category or guidance ids
            // to match, so navigation is handed to the GoTo system instead.
            if (baseQuestLineWod == null)
            {
                FallbackToGoToSystem(questLevelWodId);
                return;
            }

            var questCategoryWodId = baseQuestLineWod.CategoryWodId;
            var guideWodId = baseQuestLineWod.GuidanceWodId;
            
            // Direct maps to Direct; any other GuidanceType value maps to StepByStep.
            var guideType = eventData.GuidanceToFollow == GuideQuestEvent.GuidanceType.Direct ?
                SingleGuide.GuideType.Direct :
                SingleGuide.GuideType.StepByStep;

            SingleGuide guideInstance;
            if (!TryGetGuide(this._guideInstances, questCategoryWodId, guideWodId, guideType, out guideInstance))
            {
                FallbackToGoToSystem(questLevelWodId);
                return;
            }

            guideInstance.BeginRunningGuide(questLevelWodId);
        }
        
        /// <summary>
        /// Linear search in array order returning the first guide whose DoesGuideHandle accepts the
        /// guidance id, category id and type; guideInstance is null when it returns false.
        /// </summary>
        private static bool TryGetGuide(SingleGuide[] guideInstances, int questCategoryWodId, int guideWodId, SingleGuide.GuideType guideType, out SingleGuide guideInstance)
        {
            for (var i = 0; i < guideInstances.Length; i++)
            {
                var guide = guideInstances[i];
                if (guide.DoesGuideHandle(guideWodId, questCategoryWodId, guideType))
                {
                    guideInstance = guide;
                    return true;
                }
            }

            guideInstance = null;
            return false;
        }

        private void RebuildGuides()
        {
            //Destroy those that now are here
            if (this._guideInstances != null)
            {
                for (var i = 0; i < this._guideInstances.Length; i++)
                {
                    var instance = this._guideInstances[i];
                    Object.Destroy(instance);
                }

                this._guideInstances = null;
            }
            
            this._guideInstances = new SingleGuide[this._guidePrefabs.Length];
            for (var i = 0; i < this._guidePrefabs.Length; i++)
            {
                var guidePrefab = this._guidePrefabs[i];
                // Clones the prefab's whole game object under this transform and keeps its
                // SingleGuide component.
                var singleGuide = Instantiate(guidePrefab.gameObject, transform).GetComponent<SingleGuide>();
                this._guideInstances[i] = singleGuide;
            }
        }

        /// <summary>
        /// Recreates the scene's BehaviorManager on the same game object, carrying over
        /// UpdateInterval and UpdateIntervalSeconds so behavior trees keep their tick rate; nothing
        /// happens when no BehaviorManager is found.
        /// </summary>
        private void OnResetGuidanceSystemEventReceived(ResetGuidanceSystemEvent eventData)
        {
            var behaviourManager = Object.FindObjectOfType<BehaviorManager>();
            
            if (behaviourManager)
            {
                var updateIntervalType = behaviourManager.UpdateInterval;
                var updateIntervalSeconds = behaviourManager.UpdateIntervalSeconds;
                
                var guideBehaviour = behaviourManager.gameObject;
                Destroy(behaviourManager);
                
                var bmRebuilt = guideBehaviour.AddComponent<BehaviorManager>();
                bmRebuilt.UpdateInterval = updateIntervalType;
                bmRebuilt.UpdateIntervalSeconds = updateIntervalSeconds;
            }
        }

        /// <summary>
        /// Sends GuideNotImplementedEvent first, then a GoToEvent built from the quest level's GoTo
        /// type id and target id as read from BaseQuestHandler.
        /// </summary>
        private static void FallbackToGoToSystem(int questLevelWodId)
        {
            EventsManager.SendEvent<GuideNotImplementedEvent>();
                
            int targetId = Systems.Get<QuestsSystem>().BaseQuestHandler.GetBaseQuestGoToTargetId(questLevelWodId);
            int goToTypeId = Systems.Get<QuestsSystem>().BaseQuestHandler.GetBaseQuestGoToTypeId(questLevelWodId);
            EventsManager.SendEvent<ElroRia.Millenium.UI.GoTo.Events.GoToEvent>(new ElroRia.Millenium.UI.GoTo.Events.GoToEvent().Set(goToTypeId, targetId));
        }
        #endregion

        #region IEvaTriggers
        /// <summary>
        /// Returns the first configured asset whose quest level id and trigger both match; when
        /// several match, the later ones are never reached.
        /// </summary>
        public IEvaInGuidanceMessage GetMessageForTrigger(int baseQuestLevelWodId, DisplayEvaTrigger trigger)
        {
            for (int i = 0; i < this._evaTriggersInGuidanceArray.Length; i++)
            {
                var evaMessageData = this._evaTriggersInGuidanceArray[i];

                var isRightScriptableTrigger = evaMessageData.QuestLevelWodId == baseQuestLevelWodId
                                               && evaMessageData.Trigger == trigger;

                if (isRightScriptableTrigger)
                {
                    return evaMessageData; // The task will do the actual display
                }
            }

            // In case there's no configuration for the trigger, we will not trigger it
            return null;
        }
        #endregion

        public bool IsAssetValid()
        {
            // Only _guidePrefabs is checked: it must be non-empty with no null entries, and the
            // first null stops the check, so [A, null, null] logs just GuidePrefab 1 null.
            if (this._guidePrefabs.Length > 0)
            {
                for (var i = 0; i < this._guidePrefabs.Length; i++)
                {
                    SingleGuide guidePrefab = this._guidePrefabs[i];

                    if (guidePrefab == null)
                    {
                        Debug.LogError($"GuidePrefab {i} null", this);
                        return false;
                    }
                }
                
                return true;
            }
            
            Debug.LogError($"Missing {nameof(_guidePrefabs)}", this);
            return false;
        }
    }
}
