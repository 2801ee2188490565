/*
 * Drives a timer widget that shows text and a progress bar scaled along x from its width captured
 * in Awake. At zero or negative progress the text colour moves toward red by the manager's
 * FlashingStep.
 */
using ElroRia.Millenium.Scripts.WorldMap.Materials;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.HUD
{
	public class WorldMapTimerDisplay : MonoBehaviour {

		[SerializeField]
		private GameObject _progressBar;

		[SerializeField]
		private TextMesh _timerText;

		private float _initialWidth;

		private float _currentProgress;

		private WorldMapDisplayManager _manager;

		private void Awake() {
			_initialWidth = _progressBar.transform.localScale.x;
		}

		public void SetManager(WorldMapDisplayManager manager) {
			_manager = manager;
		}

		public void SetText(string text) {
			_timerText.text = text;
		}

		/// <summary>
		/// Non-finite progress is stored but leaves the bar and colour untouched. Progress at or
		/// below 0 reads _manager, so SetManager must have been called first.
		/// </summary>
		public void SetProgress(float progress) {
			_currentProgress = progress;

			if (float.IsInfinity(progress) || float.IsNaN(progress)) {
				return;
			}

			var localScale = _progressBar.transform.localScale;
			var scale = _initialWidth * progress;

			_progressBar.transform.localScale = new Vector3(scale, localScale.y, localScale.z);
			
			_timerText.color = _currentProgress > 0 ? Color.white : Color.Lerp(Color.white, Color.red, _manager.FlashingStep);
		}
	}
}
