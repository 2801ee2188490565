/*
 * Keeps the list of incoming attack marches and publishes it as IncomingAttacksChangedEvent. It
 * spawns, updates or disposes a HUD floating button that shows the attack count. The list is
 * rebuilt at Start, on login and on relevant march updates. Pressing the button switches to the
 * world map if needed and selects the next attack in turn.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;


namespace PELSALIA.Millennium
{
    public class ActOfWarManager : MonoBehaviour
    {
        [SerializeField]
        private ScriptableGuid _buttonSlot;

        [SerializeField]
        private FloatingActionButtonDefaultParameters _buttonParameters;

        private MarchSystem _marchSystem;
        /// <summary>
        /// Tracks whether the button has been spawned, which decides between spawn and update
        /// events.
        /// </summary>
        private bool _buttonVisible;
        private int _marchIndex;
        /// <summary>
        /// Holds the last state from GameStateChangedEvent; before the first such event it keeps
        /// the enum's default value.
        /// </summary>
        private GameStateEnum _gameState;

        private List<March> _incomingAttacks = new List<March>();

        private void Start()
        {
            // Set before the first UpdateMarches, which sends these parameters with the spawn
            // event.
            _buttonParameters.Action = OnActOfWarButtonPressed;
            _marchSystem = Systems.Get<MarchSystem>();
            
            UpdateMarches();

            this.Listeners()
                .Add<MarchesUpdatedEvent>(OnMarchesUpdatedEvent)
                .Add<GameStateChangedEvent>(OnChangeGameStateEvent)
                .Add<LoginSuccessEvent>(OnLoginSuccessEvent);
        }

        private void OnDestroy()
        {
            this.Listeners().RemoveAll();
        }

        private void OnLoginSuccessEvent(LoginSuccessEvent eventData)
        {
            UpdateMarches();
        }

        private void OnChangeGameStateEvent(GameStateChangedEvent eventData)
        {
            _gameState = eventData.ActiveGameState;
        }

        /// <summary>
        /// Refreshes only when a currently listed attack appears among the old marches or an
        /// updated march is an incoming attack. Each loop stops at the first hit.
        /// </summary>
        private void OnMarchesUpdatedEvent(MarchesUpdatedEvent eventData)
        {
            var marchesChanged = false;

            for (var i = 0; i < _incomingAttacks.Count && !marchesChanged; i++)
            {
                marchesChanged = eventData.OldMarches.ContainsKey(_incomingAttacks[i].MarchData.Id);
            }

            for (var i = 0; i < eventData.UpdatedMarches.Count && !marchesChanged; i++)
            {
                marchesChanged = _marchSystem.MarchHelper.IsMarchIncomingAttack(eventData.UpdatedMarches[i].March);
            }

            if (marchesChanged)
            {
                UpdateMarches();
            }
        }

        private void UpdateMarches()
        {
            _incomingAttacks = _marchSystem.GetMarchesThatMatch((march) => _marchSystem.MarchHelper.IsMarchIncomingAttack(march));

            // Sent even for an empty list, so listeners such as the glow can stop.
            EventsManager.SendEvent<IncomingAttacksChangedEvent>(new IncomingAttacksChangedEvent().Set(_incomingAttacks));

            if (_incomingAttacks.Count == 0)
            {
                EventsManager.SendEvent<DisposeHudFloatingActionWidgetEvent>(new DisposeHudFloatingActionWidgetEvent().Set(_buttonSlot.Guid));
                _buttonVisible = false;
                return;
            }

            // The button label is the attack count, for example "3".
            _buttonParameters.LocalizedText = _incomingAttacks.Count.ToString();
            if (_buttonVisible)
            {
                EventsManager.SendEvent<UpdateHudFloatingActionWidgetEvent>(new UpdateHudFloatingActionWidgetEvent().Set(_buttonSlot.Guid, _buttonParameters));
            }
            else
            {
                EventsManager.SendEvent<SpawnHudFloatingActionWidgetEvent>(new SpawnHudFloatingActionWidgetEvent().Set(_buttonSlot.Guid, _buttonParameters, null));
            }

            _buttonVisible = true;
        }

        private void OnActOfWarButtonPressed()
        {
            if (_gameState != GameStateEnum.WORLD_MAP)
            {
                EventsManager.SendEvent<ChangeGameStateEvent>(new ChangeGameStateEvent().Set(GameStateEnum.WORLD_MAP));
            }

            // The index is advanced before use, so with 3 attacks successive presses select 1, 2,
            // 0, 1.
            _marchIndex++;

            if (_marchIndex >= _incomingAttacks.Count)
            {
                _marchIndex = 0;
            }

            _marchSystem.MarchHelper.SelectMarch(_incomingAttacks[_marchIndex].MarchData.Id);

        }

    }
}
