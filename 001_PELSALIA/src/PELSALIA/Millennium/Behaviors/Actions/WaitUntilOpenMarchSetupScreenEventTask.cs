/*
 * Task that waits for a screen to open and accepts it only when it is the march setup screen for
 * one of the configured march types.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Marches;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("Events")]
    [TaskDescription(
        "Waits until any given event is received. Only the expected one by this class will succeed, all others will fail. Will succeed only when the screen is for setting up a march of the given type")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Hearing.png")]
    public class WaitUntilOpenMarchSetupScreenEventTask : WaitUntilEventTask
    {
        public MarchType[] InputMarchTypeToSetUp;

        protected override Type GetGameEventToListen() => typeof(OpenScreen);

        protected override ReactToEventType IsGameEventExpected(IGameEvent gameEvent)
        {
            // The event must be OpenScreen and its parameters must be MarchSetupScreenParameters.
            // Any other screen is rejected.
            if (gameEvent is OpenScreen openScreenEvent && openScreenEvent.Parameters is MarchSetupScreenParameters parameters)
            {
                var marchSetupModel = parameters.MarchSetupModel;
                // Array.IndexOf returns -1 when the type is absent. If InputMarchTypeToSetUp holds
                // two types, a march of either one is accepted and a third type is rejected. An
                // empty array rejects every march.
                if (Array.IndexOf(InputMarchTypeToSetUp, marchSetupModel.MarchType) >= 0)
                {
                    return ReactToEventType.AcceptEvent;
                }
            }
            return ReactToEventType.RejectEvent;
        }
    }
}
