using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Component handling the logic for multiple turrets spinning, further rotating only the turrets for aiming at some direction
/// </summary>
public class MarchRallyMilitaryComponent : MarchRallyComponent, ElroRia.Millenium.WorldMap.IWorldmapCameraFollowObject, PELSALIA.Millennium.IMarchVehicleComponent, PELSALIA.Millennium.IMarchVehicleMilitaryComponent
{
    #region Unity hooks

    [SerializeField] private List<Transform> _turrets = null;

    /// <summary>
    /// Aim the turrets at a certain direction
    /// </summary>
    /// <param name="target"></param>
    public void AimAt(Vector3 target)
    {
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

    /// <summary>
    /// Yaw in degrees on the XZ plane, zero along +Z. Example: a target 1 unit along +X and 1 along
    /// +Z gives 45.
    /// </summary>
    private void AimkAt(Transform turret, Vector3 target)
    {
        float angle = Mathf.Atan2(target.x - turret.position.x, target.z - turret.position.z) * Mathf.Rad2Deg;
        SetTurretAngle(turret, angle);
    }

    private void SetTurretAngle(Transform turret, float angle)
    {
        // World-space yaw, so the turret aims at the target regardless of the vehicle heading.
        turret.transform.eulerAngles = new Vector3(0, angle, 0);
    }

    protected override void OnDisable()
    {
        // Turrets go back to their local rest pose before disabling, so a pooled model reappears
        // unaimed.
        AimReset();
        base.OnDisable();
    }

    #endregion Unity hooks
}
