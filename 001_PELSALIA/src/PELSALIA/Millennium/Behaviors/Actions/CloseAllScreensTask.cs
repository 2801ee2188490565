/*
 * Closes every open screen by broadcasting CloseAllScreens once, then keeps running for a few more
 * updates before it succeeds, so the screens have time to react.
 */
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Moonshots.Shared;
using TaskStatus = BehaviorDesigner.Runtime.Tasks.TaskStatus;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("UI")]
    [TaskDescription("Closes all screens currently open")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}CloseScreen.png")]
    public class CloseAllScreensTask : Action
    {
        private int _currentFrameCount;

        public int WaitForFrames = 2;
        
        public override void OnStart()
        {
            _currentFrameCount = 0;
        }

        public override TaskStatus OnUpdate()
        {
            // This is a post-increment, so only the first update after OnStart sees zero and sends
            // the event.
            if (_currentFrameCount++ == 0)
            {
                EventsManager.SendEvent<CloseAllScreens>(null);   
            }
            // With WaitForFrames at 2, the counter reads 1, 2 and then 3 across updates, so the
            // task succeeds on the third update.
            return (_currentFrameCount > WaitForFrames) ? TaskStatus.Success : TaskStatus.Running;
        }
    }
}
