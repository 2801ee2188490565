/*
 * Measures frame rate once per scene type and reports each result a single time. Awake registers
 * the helper with the monitoring system, subscribes to game state changes and creates three scene
 * tests: world map and player base for 60 seconds, prospecting for 30. Each frame, Update feeds
 * the frame time only to the test for the current scene and resets the others, so a measurement
 * has to run without interruption inside one scene. A finished test is broadcast as a
 * PerformanceTestResultEvent and then dropped; when all three are dropped, monitoring stops. While
 * the application is paused, every remaining test is reset.
 */
namespace ElroRia.Millenium.Monitoring
{
    using PELSALIA.Millennium;

    using Moonshots.Shared;

    using Tests;

    using UnityEngine;

    public class PerformanceMonitoringHelper : MonoBehaviour
    {
        private const int MapTestType = 1;

        private const int PlayerBaseTestType = 2;

        private const int ProspectingViewTestType = 3;

        private SplunkMonitoringSystem _splunkMonitoringSystem;

        private bool _applicationPause;

        private AbstractMonitoringTest _mapTest;

        private AbstractMonitoringTest _playerBaseTest;

        private AbstractMonitoringTest _prospectingViewTest;

        private bool _monitoringActive;

        private GameStateEnum _currentScene;

        /// <summary>
        /// Systems.Get must already return the SplunkMonitoringSystem at this point, since it is
        /// used straight away to register this helper.
        /// </summary>
        private void Awake()
        {
            _splunkMonitoringSystem = Systems.Get<SplunkMonitoringSystem>();
            _splunkMonitoringSystem.SetPerformanceMoinitoringHelper(this);
            this.Listeners().Add<GameStateChangedEvent>(OnChangeGameState);

            _mapTest = new SceneMonitoringTest(MapTestType, 60);
            _playerBaseTest = new SceneMonitoringTest(PlayerBaseTestType, 60);
            _prospectingViewTest = new SceneMonitoringTest(ProspectingViewTestType, 30);

            _monitoringActive = true;
        }

        // Update is called once per frame
        public void Update()
        {
            float deltaTime = Time.deltaTime;

            // A completed test is set to null and never recreated, so once all three have
            // reported, monitoring is switched off for the rest of this component's life.
            if (_mapTest == null && _playerBaseTest == null && _prospectingViewTest == null)
            {
                _monitoringActive = false;
            }

            // Pausing restarts every test that is still running, so time spent paused never counts
            // towards a measurement.
            if (_applicationPause)
            {
                ResetTest(_mapTest);
                ResetTest(_playerBaseTest);
                ResetTest(_prospectingViewTest);
            }
            else if (_monitoringActive)
            {
                if (_currentScene == GameStateEnum.WORLD_MAP)
                {
                    if (_mapTest != null)
                    {
                        _mapTest.AddFrame(deltaTime);

                        if (_mapTest.IsTestComplete)
                        {
                            EventsManager.SendEvent(new Events.PerformanceTestResultEvent().Set(_mapTest));
                            // Nulling the test means each scene reports at most once; later frames
                            // in that scene are skipped by the null check.
                            _mapTest = null;
                        }
                    }
                }
                else
                {
                    // Leaving the world map discards the partial measurement, so returning later
                    // starts the full 60 seconds again.
                    ResetTest(_mapTest);
                }

                if (_currentScene == GameStateEnum.PLAYER_BASE)
                {
                    if (_playerBaseTest != null)
                    {
                        _playerBaseTest.AddFrame(deltaTime);

                        if (_playerBaseTest.IsTestComplete)
                        {
                            EventsManager.SendEvent(new Events.PerformanceTestResultEvent().Set(_playerBaseTest));
                            _playerBaseTest = null;
                        }
                    }
                }
                else
                {
                    ResetTest(_playerBaseTest);
                }

                if (_currentScene == GameStateEnum.PROSPECTING)
                {
                    if (_prospectingViewTest != null)
                    {
                        _prospectingViewTest.AddFrame(deltaTime);

                        if (_prospectingViewTest.IsTestComplete)
                        {
                            EventsManager.SendEvent(new Events.PerformanceTestResultEvent().Set(_prospectingViewTest));
                            _prospectingViewTest = null;
                        }
                    }
                }
                else
                {
                    ResetTest(_prospectingViewTest);
                }
            }
        }

        /// <summary>
        /// Only stores the new state; the tests react to it on the next Update.
        /// </summary>
        private void OnChangeGameState(GameStateChangedEvent eventData)
        {
            _currentScene = eventData.ActiveGameState;
        }

        /// <summary>
        /// Tests that have already completed and been nulled are skipped.
        /// </summary>
        private void ResetTest(AbstractMonitoringTest monitoringTest)
        {
            if (monitoringTest != null)
            {
                monitoringTest.Reset();
            }
        }

        /// <summary>
        /// Unity passes true when the application pauses and false when it resumes; Update reads
        /// the flag each frame.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            _applicationPause = pauseStatus;
        }
    }
}
