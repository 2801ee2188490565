using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// The tutorial highlight over the wall of the player's base: it follows the target while shown; the anchor is the
    /// point the hint is placed at.
    /// </summary>
    public class WallHighlight : MonoBehaviour
    {
        [SerializeField]
        private GameObject _anchor;

        private Transform _target;

        public void ShowHighlight(Transform target)
        {
            _target = target;
            transform.position = target.position;
            gameObject.SetActive(true);
        }

        public GameObject GetAnchor()
        {
            return _anchor;
        }

        public void Disable()
        {
            _target = null;
            gameObject.SetActive(false);
        }

        private void LateUpdate()
        {
            if (_target != null)
            {
                transform.position = _target.position;
            }
        }
    }
}
