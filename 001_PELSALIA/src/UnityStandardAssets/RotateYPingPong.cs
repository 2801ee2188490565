/*
 * Each frame copies the rotation saved at Start and overwrites its raw quaternion y component with
 * tiltAngle × sin(time × smooth) before assigning it back.
 */
using UnityEngine;

namespace UnityStandardAssets
{
    public class RotateYPingPong : MonoBehaviour
    {
        public float tiltAngle = 30.0f;
        public float smooth = 2.0f;

        private Quaternion startRot;

        private void Start()
        {
            startRot = transform.rotation;
        }

        private void Update()
        {
            var tempQuat = startRot;
            tempQuat.y = tiltAngle * Mathf.Sin(Time.time * smooth);
            transform.rotation = tempQuat;
        }
    }
}
