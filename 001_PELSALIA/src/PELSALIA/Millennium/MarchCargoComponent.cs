using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// The cargo a delivery march carries. It rides on the attach point of the vehicle that
    /// carries it (the vehicle's click component comes along; clicks go to the vehicle);
    /// detached, it stays where it was until the tracker disposes of it.
    /// </summary>
    public class MarchCargoComponent : MonoBehaviour, IMarchDisplayTrackable
    {
        private Transform _attachPoint;

        public long TrackableId { get; private set; }

        public bool TrackableShouldDispose { get; set; }

        public double TrackableDisposeTime { get; set; }

        public void Init(Transform attachPoint, MarchClickComponent vehicleClickComponent, long cargoId)
        {
            TrackableId = cargoId;
            SetVehicle(attachPoint, vehicleClickComponent);
        }

        public void SetVehicle(Transform attachPoint, MarchClickComponent vehicleClickComponent)
        {
            _attachPoint = attachPoint;
        }

        public Transform GetAttachPoint()
        {
            return _attachPoint;
        }

        /// <summary>
        /// Follows the vehicle while attached to one.
        /// </summary>
        public void UpdateCargo()
        {
            if (_attachPoint != null)
            {
                SetPosition(_attachPoint.position);
            }
        }

        public void SetPosition(Vector3 position)
        {
            transform.position = position;
        }

        public void SetAngle(float angle)
        {
            transform.rotation = Quaternion.Euler(0f, angle, 0f);
        }

        public void TrackableDispose()
        {
            SetVehicle(null, null);
            Recycle();
        }

        public void Recycle()
        {
            gameObject.Recycle();
        }
    }
}
