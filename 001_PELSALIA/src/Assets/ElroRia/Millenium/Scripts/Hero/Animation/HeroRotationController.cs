/*
 * Turns this object around the hero model's bounds center, starting from the pose saved in Awake.
 */
using UnityEngine;

namespace Assets.ElroRia.Millenium.Scripts.Hero.Animation
{
	public class HeroRotationController : MonoBehaviour
	{
		[SerializeField]
		public Renderer HeroModel;
		private Vector3 _defaultLocalEulerAngles;
		private Vector3 _defaultLocalPosition;

		private void Awake()
		{
			_defaultLocalPosition = transform.localPosition;
			_defaultLocalEulerAngles = transform.localEulerAngles;
		}

		public void SetRotation(Vector3 axis, float angle)
		{
			if (HeroModel == null)
			{
				return;
			}

			// Restoring position and rotation first makes angles absolute: calls with 30 then 10
			// end at 10 degrees, not 40.
			ResetRotation();
			transform.RotateAround(HeroModel.bounds.center, axis, angle);
		}

		public void ResetRotation()
		{
			transform.localPosition = _defaultLocalPosition;
			transform.localEulerAngles = _defaultLocalEulerAngles;
		}
	}
}
