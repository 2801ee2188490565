/*
 * Each time the object is enabled, scales the assigned transform uniformly to the prospecting
 * system's scan diameter, so diameter changes appear on the next enable.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.Prospecting
{
	public class ScanAreaToScale : MonoBehaviour
	{
		[SerializeField] private Transform _toScale;

		private Millenium.Prospecting.ProspectingSystem _prospectingSystem;

		private void Awake()
		{
			_prospectingSystem = Systems.Get<Millenium.Prospecting.ProspectingSystem>();
		}

		private void OnEnable()
		{
			_toScale.localScale = Vector3.one * _prospectingSystem.GetScanDiameter();
		}
	}
}
