/*
 * Asset that pairs a match key, a quest level id and a DisplayEvaTrigger, with the message to show
 * when that key comes up: a character pose, a list of localization keys and a start delay in
 * seconds. GuidanceSystem.GetMessageForTrigger compares QuestLevelWodId and Trigger against these
 * assets and returns the first match through IEvaInGuidanceMessage.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.Guidance
{
    [System.Serializable]
    public class ScriptableEvaTriggerInGuidance : ScriptableObject, IEvaInGuidanceTrigger, IEvaInGuidanceMessage, IValidateAssetCallbackReceiver
    {
        #region Fields
        [Header("Trigger when...")]
        
        [SerializeField]
        [NotNull]
        private ElroRia.Moonshots.Shared.WodIdAsset _baseQuestLevelWodId;
        [SerializeField]
        [NotNull]
        private DisplayEvaTrigger _displayOnTrigger;

        [Header("With info...")]
        
        [SerializeField]
        [NotNull]
        private CharacterMessagePose _evaPose;

        [SerializeField]
        private ElroRia.Moonshots.Shared.LocalizationKey[] _localizationKeys;

        [Tooltip("Seconds to wait until Eva pops")]
        [SerializeField]
        private float _initialSecondsDelay;
        #endregion
        
        #region IEvaInGuidanceMessage
        public ElroRia.Moonshots.Shared.LocalizationKey[] LocalizationKeys => _localizationKeys;

        public CharacterMessagePose PoseToDisplay => _evaPose;

        public int MessageCount => _localizationKeys.Length;

        public float InitialSecondsDelay => _initialSecondsDelay;

        public int QuestLevelWodId => _baseQuestLevelWodId.Id;
        #endregion

        #region IEvaInGuidanceTrigger
        public DisplayEvaTrigger Trigger => _displayOnTrigger;
        #endregion

        /// <summary>
        /// Checks only that at least one localization key exists; the other fields are not
        /// inspected here.
        /// </summary>
        public bool IsAssetValid()
        {
            var thereAreLocalizationKeys = this._localizationKeys != null && this._localizationKeys.Length > 0;
            return thereAreLocalizationKeys;
        }
    }
}
