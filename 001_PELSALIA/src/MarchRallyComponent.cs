/*
 * Fans one march's rotation and animator calls out to several vehicle models at once. Vehicle i
 * pairs with shadow i in parallel arrays, while animators are handled on their own.
 */
using UnityEngine;

public class MarchRallyComponent : MarchVehicleComponentBase
{
    #region members

    [SerializeField] private Transform[] _vehicles;
    [SerializeField] private Transform[] _shadows;
    [SerializeField] private Animator[] _animators;

    #endregion members

    public override float Angle
    {
        get
        {
            // Reads the yaw of the first vehicle only, since the setter keeps every vehicle at the
            // same angle; an empty vehicle array makes this throw.
            return _vehicles[0].transform.eulerAngles.y;
        }
        set
        {
            for (int i = 0; i < _vehicles.Length; i++)
            {
                _vehicles[i].transform.eulerAngles = new Vector3(0, value, 0);
                // Shadows are optional per slot, so a shorter shadow array or a null entry just
                // skips that shadow.
                if (_shadows.Length > i && _shadows[i] != null)
                {
                    _shadows[i].transform.eulerAngles = new Vector3(0, value, 0);
                }
            }
        }
    }

    public override void SetTrigger(int id)
    {
        for (int i = 0; i < _animators.Length; i++)
        {
            // Null or not yet initialized animators are skipped, here and in the two methods
            // below.
            if (_animators[i] != null && _animators[i].isInitialized)
            {
                _animators[i].SetTrigger(id);
            }
        }
    }
    
    public override void ResetTrigger(int id)
    {
        for (int i = 0; i < _animators.Length; i++)
        {
            if (_animators[i] != null && _animators[i].isInitialized)
            {
                _animators[i].ResetTrigger(id);
            }
        }
    }
    
    public override void SetAnimatorBool(int id, bool value)
    {
        for (int i = 0; i < _animators.Length; i++)
        {
            if (_animators[i] != null && _animators[i].isInitialized)
            {
                _animators[i].SetBool(id, value);
            }
        }
    }
}
