/*
 * Task that waits for the server to report a player base update and accepts it when the update
 * came from one of the configured game commands. A null or empty command list accepts every
 * update. A non-empty list ignores updates from commands it does not contain.
 */
using System;
using Com.Elroria.Millennium.Protobuf;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Scripts.Network.Events;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("Events")]
    [TaskDescription(
        "Waits until any given event is received. Only the expected one by this class will succeed, all others will fail. Will succeed when the event comes from the commands specified, or any command when empty.")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Hearing.png")]
    public class WaitUntilServerPlayerBaseUpdatedEventTask : WaitUntilEventTask
    {
        [Tooltip("List of commands which will succeed the task, any will succeed if empty")]
        public GameCommands[] InputCommandToAccept;
        
        protected override Type GetGameEventToListen() => typeof(ServerPlayerBaseUpdatedEvent);

        protected override ReactToEventType IsGameEventExpected(IGameEvent gameEvent)
        {
            if (gameEvent is ServerPlayerBaseUpdatedEvent serverPlayerBaseUpdatedEvent)
            {
                // Null and empty arrays both take the accept-all path below.
                if (InputCommandToAccept != null && InputCommandToAccept.Length > 0)
                {
                    for (int i = 0; i < InputCommandToAccept.Length; i++)
                    {
                        var acceptedCommand = InputCommandToAccept[i];
                        if (acceptedCommand == serverPlayerBaseUpdatedEvent.UpdatedByGameCommand)
                        {
                            return ReactToEventType.AcceptEvent;
                        }
                    }

                    // Unlisted commands give IgnoreEvent rather than RejectEvent, which sets them
                    // apart from events of another type.
                    return ReactToEventType.IgnoreEvent;
                }
                
                return ReactToEventType.AcceptEvent;
            }

            // Reached only for events that are not ServerPlayerBaseUpdatedEvent.
            return ReactToEventType.RejectEvent;
        }
    }
}
