/*
 * Focuses a slot given directly by its wod id and, through SelectBaseSlotTask, outputs that slot's
 * view transform. The request is never null, so failure can only come from a
 * CitySlotFocusFailedEvent.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Moonshots.Millenium.Buildings.Events;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Building")]
    [TaskDescription("Selects a specific slot in the base and outputs its transform")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Building.png")]
    public class SelectSpecificSlotTask : SelectBaseSlotTask
    {
        #region Inspector variables
        
        public SharedInt InputSlotWodId;

        #endregion
        
        #region Parent's methods

        protected override FocusCitySlotEvent GetFocusCitySlotEvent()
        {
            return new FocusCitySlotEvent().BySlotId(InputSlotWodId.Value);
        }

        /// <summary>
        /// Nothing extra is output here, because the base already writes the transform.
        /// </summary>
        protected override void OnCitySlotFocusedEvent(CitySlotFocusedEvent eventData)
        {
        }

        #endregion
    }
}
