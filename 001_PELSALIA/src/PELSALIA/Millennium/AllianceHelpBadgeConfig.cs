/*
 * List-entry badge for the alliance help category. Its value is AllianceSystem's help badge value,
 * forced to zero while the game is prospecting or the help button is hidden. It also listens for
 * game-state changes, storing each new state and rechecking at once.
 */
using UnityEngine;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Alliance.Widgets;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(fileName = "AllianceHelpBadgeConfig", menuName = "ScriptableObjects/BadgeConfig/AllianceHelpBadgeConfig")]
    public class AllianceHelpBadgeConfig : ListEntryBadgeConfigBase
    {
        [SerializeField] private AllianceScreenCategoryType _categoryType = AllianceScreenCategoryType.AllianceHelp;
        
        /// <summary>
        /// Holds the enum's default value until the first ChangeGameStateEvent arrives.
        /// </summary>
        private GameStateEnum _currentGameState;

        public override void AddListeners()
        {
            // base.AddListeners calls the overridden RemoveListeners first, so the game-state
            // listener is removed before it is added again below.
            base.AddListeners();
            EventsManager.AddListener<ChangeGameStateEvent>(OnChangeGameStateEvent);
        }

        public override void RemoveListeners()
        {
            EventsManager.RemoveListener<ChangeGameStateEvent>(OnChangeGameStateEvent);
            base.RemoveListeners();
        }


        public override int GetId()
        {
            return (int) _categoryType;
        }

        protected override int GetBadgeValue()
        {
            var allianceSystem = Systems.Get<AllianceSystem>();
            
            var helpButtonVisible = allianceSystem.AllianceHelpHandler.HelpButtonVisible;
            return _currentGameState != GameStateEnum.PROSPECTING && helpButtonVisible ? allianceSystem.GetAllianceHelpBadgeValue() : 0;
        }
        
        private void OnChangeGameStateEvent(ChangeGameStateEvent eventData)
        {
            _currentGameState = eventData.ActiveGameState;
            CheckForChanges();
        }

    }
}
