using UnityEngine;

/// <summary>
/// Component for everything that is part of the march model (Fleet, Vehicle, Vein, ...) - Solves the problem of having different animations but the same model.
/// </summary>
public class MarchVehicleComponent : MarchVehicleComponentBase
{
    #region Unity hooks

    [SerializeField] private Transform _vehicle;
    [SerializeField] private Transform _shadow;
    [SerializeField] private Animator  _animator;

    public override float Angle
    {
        get
        {
            return _vehicle.transform.eulerAngles.y;
        }
        set
        {
            // Pitch and roll are always zeroed; only yaw is kept.
            _vehicle.transform.eulerAngles = new Vector3(0, value, 0);
            // The shadow is optional and follows the same yaw when present.
            if (_shadow != null)
            {
                _shadow.transform.eulerAngles = new Vector3(0, value, 0);
            }
        }
    }

    #region Animation

    public override void SetTrigger(int id)
    {
        // Calls are ignored when there is no animator or it is not initialized yet.
        if (_animator != null && _animator.isInitialized)
        {
            _animator.SetTrigger(id);
        }
    }

    public override void ResetTrigger(int id)
    {
        if (_animator != null && _animator.isInitialized)
        {
            _animator.ResetTrigger(id);
        }
    }

    public override void SetAnimatorBool(int id, bool value)
    {
        if (_animator != null && _animator.isInitialized)
        {
            _animator.SetBool(id, value);
        }
    }

    #endregion Animation
    #endregion
}
