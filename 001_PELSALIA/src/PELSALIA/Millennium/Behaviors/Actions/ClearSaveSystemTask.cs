/*
 * Behavior tree action that clears the save data through ISave and reports Success in the same
 * update, so it never stays running.
 */
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("SaveSystem")]
    [TaskDescription("Clears save file")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}CloseScreen.png")]
    public class ClearSaveSystemTask : Action
    {
        public override TaskStatus OnUpdate()
        {
            Systems.Get<ISave>().Clear();
            return TaskStatus.Success;
        }
    }
}
