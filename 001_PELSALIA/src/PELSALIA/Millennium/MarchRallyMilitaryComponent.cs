/*
 * Adds turret aiming to the rally vehicle. Each listed turret is turned in world space to face a
 * point, and turrets go back to their local rest pose when aim is reset or the component is
 * disabled.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PELSALIA.Millennium  {
    public class MarchRallyMilitaryComponent : MarchRallyComponent, IMarchVehicleMilitaryComponent {
        [SerializeField] List<Transform> _turrets;

        public void AimAt(Vector3 target) {
            if (_turrets != null) {
                for (var i = 0; i < _turrets.Count; ++i) {
                    AimkAt(_turrets[i], target);
                }
            }
        }

        public void AimReset() {
            if (_turrets != null) {
                for (var i = 0; i < _turrets.Count; ++i) {
                    _turrets[i].transform.localEulerAngles = Vector3.zero;
                }
            }
        }

        void AimkAt(Transform turret, Vector3 target) {
            // Computes the yaw from the turret to the target on the ground plane. For example, a
            // target straight along +x gives Atan2(1, 0), which is 90 degrees.
            var angle = Mathf.Atan2(target.x - turret.position.x, target.z - turret.position.z) * Mathf.Rad2Deg;
            SetTurretAngle(turret, angle);
        }

        void SetTurretAngle(Transform turret, float angle) {
            turret.transform.eulerAngles = new Vector3(0, angle, 0);
        }

        protected override void OnDisable() {
            AimReset();
            base.OnDisable();
        }
    }
}
