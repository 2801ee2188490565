/*
 * A military march vehicle that turns each serialized turret about the vertical axis to face a
 * world point. Reset sets each turret's local rotation back to zero. On disable the turrets are
 * reset before the base class releases its overlays.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class MarchVehicleMilitaryComponent : MarchVehicleComponent, IMarchVehicleMilitaryComponent
    {
        [SerializeField] private List<Transform> _turrets;

        public void AimAt(Vector3 target)
        {
            if (_turrets != null)
            {
                for (int i = 0; i < _turrets.Count; i++)
                {
                    AimkAt(_turrets[i], target);
                }
            }
        }

        public void AimReset()
        {
            if (_turrets != null)
            {
                for (int i = 0; i < _turrets.Count; i++)
                {
                    if(_turrets[i] != null)
                        _turrets[i].localEulerAngles = Vector3.zero;
                }
            }
        }
        
        private void AimkAt(Transform turret, Vector3 target)
        {
            // Atan2 with x first measures the yaw from +z toward +x. For example, a target 1 unit
            // along +x gives 90°, and one along +z gives 0°. Height difference is ignored.
            float angle = Mathf.Atan2(target.x - turret.position.x, target.z - turret.position.z) * Mathf.Rad2Deg;

            SetTurretAngle(turret, angle);
        }

        private void SetTurretAngle(Transform turret, float angle)
        {
            // Sets the world rotation, replacing any pitch or roll with zero.
            turret.transform.eulerAngles = new Vector3(0f, angle, 0f);
        }

        protected override void OnDisable()
        {
            // The turrets are reset before the base cleanup, so a pooled vehicle comes back facing
            // forward.
            AimReset();
            base.OnDisable();
        }
    } 
}
