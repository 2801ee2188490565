using UnityEngine;

namespace ElroRia.MoonshotsShared
{
	/// <summary>
	/// An animation curve kept as an asset, so several animations can share it.
	/// </summary>
	[CreateAssetMenu(menuName = "ScriptableObjects/AnimationCurveAsset")]
	public class AnimationCurveAsset : ScriptableObject
	{
		[SerializeField]
		private AnimationCurve _value = new AnimationCurve();

		public AnimationCurve Value
		{
			get { return _value; }
		}
	}
}
