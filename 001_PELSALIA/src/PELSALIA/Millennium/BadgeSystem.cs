/*
 * Holds the global flag that badge spawners check before showing badges. The flag starts on in
 * AwakeSystem, and DisableUiBadgesEvent turns it off. EnableUiBadgesEvent, a change of the
 * configured requirement, or the first game state change after the tutorial fade-to-black turns it
 * back on. Setting the flag notifies no one; spawners read it on their next value change.
 */
using PELSALIA.Millennium.Events;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Quest;
using ElroRia.Millenium.Scripts.GameState.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using ISystem = ElroRia.Moonshots.Shared.ISystem;

namespace PELSALIA.Millennium
{
    public class BadgeSystem : MonoBehaviour, IBadgeSystem
    {
        [SerializeField] private ActualRequirementWod _showBadgesForPlayersBRequirements;
        public bool AreBadgesEnabled { get; private set; }
        
        public void AwakeSystem()
        {
            // Badges start enabled, and in this class only DisableUiBadgesEvent switches them off.
            AreBadgesEnabled = true;
        }
        
        public void PostAwakeSystem()
        {
            AddListeners();
            // Any change of this requirement, met or not, turns badges back on, because the
            // handler ignores its bool. Requirement types are read from the balancing, so the
            // monitor starts once it is loaded.
            Systems.Get<MillenniumBalancingSystem>().AddOnConfigDownloadedCallback(() => Systems.Get<RequirementsSystem>().MonitorRequirement(_showBadgesForPlayersBRequirements, OnShowBadgesForPlayersBRequirementsChanged));
        }
        
        private void OnDestroy()
        {
            // Unsubscribes from every event this class may listen to, including the game state
            // listener added after the tutorial.
            RemoveListeners();
        }
        
        private void AddListeners()
        {
            EventsManager.AddListener<EnableUiBadgesEvent>(OnEnableUiBadgesEventReceived);
            EventsManager.AddListener<DisableUiBadgesEvent>(OnDisableUiBadgesEventReceived);
            EventsManager.AddListener<OnTutorialFadeToBlackEndedEvent>(OnTutorialFadeToBlackEndedEventReceived);
        }
        
        private void RemoveListeners()
        {
            EventsManager.RemoveListener<EnableUiBadgesEvent>(OnEnableUiBadgesEventReceived);
            EventsManager.RemoveListener<DisableUiBadgesEvent>(OnDisableUiBadgesEventReceived);
            EventsManager.RemoveListener<GameStateActuallyChangedEvent>(OnChangeGameStateEventReceived);
            EventsManager.RemoveListener<OnTutorialFadeToBlackEndedEvent>(OnTutorialFadeToBlackEndedEventReceived);
        }

        #region Event Handling
        
        private void OnTutorialFadeToBlackEndedEventReceived(OnTutorialFadeToBlackEndedEvent eventData)
        {
            //Once tutorial is finished, we register the listener to activate badges when a GameState(CityMap gamestate) change is produced, so they're enabled again and not at tutorial
            EventsManager.RemoveListener<OnTutorialFadeToBlackEndedEvent>(OnTutorialFadeToBlackEndedEventReceived);
            // Removing before adding keeps a registration left from earlier from being doubled.
            EventsManager.RemoveListener<GameStateActuallyChangedEvent>(OnChangeGameStateEventReceived);
            EventsManager.AddListener<GameStateActuallyChangedEvent>(OnChangeGameStateEventReceived);
        }
        
        private void OnChangeGameStateEventReceived(GameStateActuallyChangedEvent eventData)
        {
            // The listener removes itself, so only the first game state change after the tutorial
            // re-enables badges this way.
            EventsManager.RemoveListener<GameStateActuallyChangedEvent>(OnChangeGameStateEventReceived);
            AreBadgesEnabled = true;
        }
        
        private void OnEnableUiBadgesEventReceived(EnableUiBadgesEvent eventData)
        {
            AreBadgesEnabled = true;
        }
        
        private void OnDisableUiBadgesEventReceived(DisableUiBadgesEvent eventData)
        {
            // Stays off until one of the enabling paths runs.
            AreBadgesEnabled = false;
        }
        
        private void OnShowBadgesForPlayersBRequirementsChanged(bool obj)
        {
            AreBadgesEnabled = true;
        }
        
        #endregion
    }
}
