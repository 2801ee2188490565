/*
 * Moves the local position back and forth around where it was when enabled, by delta times
 * sin(time × speed), and restores that position when disabled.
 */
using UnityEngine;

namespace UnityStandardAssets
{
    public class BackAndForth : MonoBehaviour
    {
        public Vector3 delta = Vector3.one * 1.5f;
        public float speed = 2.0f;

        private float _amount;
        private Vector3 _startPosition;

        private void OnEnable()
        {
            _startPosition = transform.localPosition;
        }

        private void OnDisable()
        {
            transform.localPosition = _startPosition;
        }

        private void Update()
        {
            _amount = Mathf.Sin(Time.time * speed);
            // The phase follows Time.time, not the moment of enabling, so the first frame can jump
            // by up to delta; with speed 2 a full cycle takes π seconds.
            transform.localPosition = _startPosition + (delta * _amount);
        }
    }
}
