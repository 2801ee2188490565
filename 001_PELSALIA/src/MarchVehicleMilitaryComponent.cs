using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Component for the military march model, adds turret management to MarchVehicleComponent
/// </summary>
public class MarchVehicleMilitaryComponent : MarchVehicleComponent, ElroRia.Millenium.WorldMap.IWorldmapCameraFollowObject, PELSALIA.Millennium.IMarchVehicleComponent, PELSALIA.Millennium.IMarchVehicleMilitaryComponent
{
    #region Unity hooks

    [SerializeField] private List<Transform> _turrets = null;

    /// <summary>
    /// Aim the turrets at a certain direction
    /// </summary>
    /// <param name="target"></param>
    public void AimAt(Vector3 target)
    {
        // A null turret list means the model has no turrets and aiming does nothing.
        if (_turrets != null)
        {
            for (int i = 0; i < _turrets.Count; ++i)
            {
                AimkAt(_turrets[i], target);
            }
        }
    }

    /// <summary>
    /// Set the aiming angle of the turrets to default
    /// </summary>
    public void AimReset()
    {
        if (_turrets != null)
        {
            for (int i = 0; i < _turrets.Count; ++i)
            {
                _turrets[i].transform.localEulerAngles = Vector3.zero;
            }
        }
    }

    private void AimkAt(Transform turret, Vector3 target)
    {
        // Yaw in degrees on the XZ plane, zero along +Z. Example: a target 1 unit along -X with
        // equal Z gives -90.
        float angle = Mathf.Atan2(target.x - turret.position.x, target.z - turret.position.z) * Mathf.Rad2Deg;
        SetTurretAngle(turret, angle);
    }

    private void SetTurretAngle(Transform turret, float angle)
    {
        turret.transform.eulerAngles = new Vector3(0, angle, 0);
    }

    protected override void OnDisable()
    {
        // Turrets are reset before base cleanup so the pooled model comes back facing forward.
        AimReset();
        base.OnDisable();
    }

    #endregion Unity hooks
}
