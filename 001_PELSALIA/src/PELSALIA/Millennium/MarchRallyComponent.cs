/*
 * Rally version of the march vehicle: several vehicle models, each with an optional shadow and
 * animator, are turned and animated together as one.
 */
using UnityEngine;

namespace PELSALIA.Millennium  {
    public class MarchRallyComponent : MarchVehicleComponentBase {
        [SerializeField] Transform[] _vehicles;
        [SerializeField] Transform[] _shadows;
        [SerializeField] Animator[] _animators;

        public override float Angle {
            get {
                // The angle is read from the first vehicle only, so the array needs at least one
                // entry.
                return _vehicles[0].transform.eulerAngles.y;
            }
            set {
                for (var i = 0; i < _vehicles.Length; ++i) {
                    _vehicles[i].transform.eulerAngles = new Vector3(0, value, 0);
                    // Shadows pair with vehicles by index. A shorter or partly empty shadow array
                    // just leaves those vehicles without a turned shadow.
                    if (_shadows.Length > i && _shadows[i] != null) {
                        _shadows[i].transform.eulerAngles = new Vector3(0, value, 0);
                    }
                }
            }
        }

        public override void SetTrigger(int id) {
            for (var i = 0; i < _animators.Length; ++i) {
                // Animators that are missing or not yet initialized are skipped, here and in the
                // two methods below.
                if (_animators[i] != null && _animators[i].isInitialized) {
                    _animators[i].SetTrigger(id);
                }
            }
        }

        public override void ResetTrigger(int id) {
            for (var i = 0; i < _animators.Length; ++i) {
                if (_animators[i] != null && _animators[i].isInitialized) {
                    _animators[i].ResetTrigger(id);
                }
            }
        }

        public override void SetAnimatorBool(int id, bool value) {
            for (var i = 0; i < _animators.Length; ++i) {
                if (_animators[i] != null && _animators[i].isInitialized) {
                    _animators[i].SetBool(id, value);
                }
            }
        }
    }
}
