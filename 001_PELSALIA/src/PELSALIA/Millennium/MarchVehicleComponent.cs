/*
 * Single-vehicle version of the march vehicle: one model, an optional shadow and one animator
 * receive the angle and the animator calls.
 */
using UnityEngine;

namespace PELSALIA.Millennium  {

    public class MarchVehicleComponent : MarchVehicleComponentBase {
        [SerializeField] Transform _vehicle;
        [SerializeField] Transform _shadow;
        [SerializeField] Animator _animator;

        public override float Angle {
            get {
                return _vehicle.transform.eulerAngles.y;
            }
            set {
                _vehicle.transform.eulerAngles = new Vector3(0, value, 0);
                // The shadow is optional and, when present, turns with the vehicle.
                if (_shadow != null) {
                    _shadow.transform.eulerAngles = new Vector3(0, value, 0);
                }
            }
        }

        public override void SetTrigger(int id) {
            // Animator calls are dropped while the animator is missing or not yet initialized,
            // here and in the two methods below.
            if (_animator != null && _animator.isInitialized) {
                _animator.SetTrigger(id);
            }
        }

        public override void ResetTrigger(int id) {
            if (_animator != null && _animator.isInitialized) {
                _animator.ResetTrigger(id);
            }
        }

        public override void SetAnimatorBool(int id, bool value) {
            if (_animator != null && _animator.isInitialized) {
                _animator.SetBool(id, value);
            }
        }
    }
}
