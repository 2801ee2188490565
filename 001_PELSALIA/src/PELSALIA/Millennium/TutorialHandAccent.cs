using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// The pointing hand of the tutorial, on a UI element or over a world object, turned by the
    /// rotation the step asks for.
    /// </summary>
    public class TutorialHandAccent : MonoBehaviour
    {
        public void ShowAccent(RectTransform target)
        {
            transform.position = target.position;
            gameObject.SetActive(true);
        }

        /// <summary>
        /// A world object is shown at its place on the screen.
        /// </summary>
        public void ShowAccent(Transform target)
        {
            transform.position = Camera.main.WorldToScreenPoint(target.position);
            gameObject.SetActive(true);
        }

        public void SetRotation(float degrees)
        {
            transform.localEulerAngles = new Vector3(0, 0, degrees);
        }

        public void Disable()
        {
            gameObject.SetActive(false);
        }
    }
}
