using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

namespace PELSALIA.Millennium.Behaviors.Actions
{

    /// <summary>
    /// Task to know if a given rect transform is within certain bounds on the screen
    /// </summary>
    [TaskCategory("UI"), TaskDescription("Checks if a rect transform position is within screen relative bounds (only for UI)")]
    public class IsTransformWithinScreenBounds : Conditional
    {
        public SharedTransform InputSharedTransform;
        public SharedRect InputRectBounds = new Rect(0.0f, 0.0f, 1.0f, 1.0f);

        [Tooltip("Are the bounds relative to the screen corners or absolute values")]
        public SharedBool InputRelativeBounds = true;

        /// <summary>
        /// Overrides the update call to check the transform position against the bounds
        /// </summary>
        /// <returns>Returns Success when the position is within the bounds, failure otherwise</returns>
        public override TaskStatus OnUpdate()
        {
            Rect rect = InputRectBounds.Value;
            Transform target = InputSharedTransform.Value;

            if (InputRelativeBounds.Value)
            {
                // Converts pixel coordinates to 0..1. For example, x=540 on a 1080-wide screen
                // becomes 0.5. This assumes the transform's world position is in screen pixels, as
                // with an overlay canvas.
                var screenPoint = new Vector2(target.position.x / Screen.width,
                                              target.position.y / Screen.height);
                return rect.Contains(screenPoint) ? TaskStatus.Success : TaskStatus.Failure;
            }

            // Absolute mode compares the raw position with the rect, and the Vector3 to Vector2
            // conversion drops z.
            return rect.Contains(target.position) ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
