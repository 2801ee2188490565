/*
 * Shows a world-map countdown for a revealed vein that expires. SetupInfo reads the total and
 * elapsed seconds from the server object, opens a named display keyed "Vein_<id>" and keeps its
 * timer component. While the view is enabled, a fixed-update callback counts the remaining seconds
 * down and pushes text and a progress fraction to that display. Disabling or destroying the view
 * hides the display again.
 */
using System;
using ElroRia.Millenium.Scripts.WorldMap.Effects;
using ElroRia.Millenium.Utils;
using ElroRia.Millenium.WorldMap.HUD;
using ElroRia.Millenium.WorldMap.View;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace ElroRia.Millenium.WorldMap.View
{
	public class TimedRevealedVeinView : RevealedVeinView
	{
		[SerializeField] private string _defaultDisplayName;
		[SerializeField] public LocalizationKey DisplayNameFullId;

		private Slider _progressBar;
		private Text _timerLabel;
		
		private WorldMapSystem _worldMapSystem;
		private WorldMapTimerDisplay _timerDisplay;

		/// <summary>
		/// Defaults to 1 so the division in UpdateTimer has a non-zero divisor if the fixed tick
		/// runs before SetupInfo.
		/// </summary>
		private double _originalTimeSpawn = 1;
		private double _secondsToExpire;
		/// <summary>
		/// Stays -1 until SetupInfo runs; Clean uses it to tell whether a display was ever opened.
		/// </summary>
		private long _veinId = -1;

		/// <summary>
		/// Last whole-second value shown, used to skip redundant display updates.
		/// </summary>
		double currentTime;
		LocalizationSystem _localizationSystem;
		protected void Awake()
		{
			_worldMapSystem = Systems.Get<WorldMapSystem>();
			_localizationSystem = Systems.Get<LocalizationSystem>();
		}

		private string VeinId
		{
			get
			{
				return $"Vein_{_veinId}";
			}
		}

		public override void SetupInfo(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject worldMapObject)
		{
			base.SetupInfo(worldMapObject);
			_originalTimeSpawn = worldMapObject.RevealedVeinData.SecondsDuration;
			// Remaining time is total minus elapsed, e.g. 120 total and 30 elapsed leaves 90, so
			// the bar starts at 0.75.
			_secondsToExpire = worldMapObject.RevealedVeinData.SecondsDuration - worldMapObject.RevealedVeinData.SecondsSinceStart;
			_veinId = worldMapObject.Id;
			
			string displayName = DisplayNameFullId ? _localizationSystem.Text(DisplayNameFullId) : _localizationSystem.Text(_defaultDisplayName);

			// The display must exist before GetDisplayComponent below can find its timer component
			// under the same key.
			_worldMapSystem.DisplayManager.ShowDisplay(displayName, VeinId, Attribution.Vein, transform.position);
			
			_timerDisplay = _worldMapSystem.DisplayManager.GetDisplayComponent<WorldMapTimerDisplay>(VeinId);

			UpdateTimer(_secondsToExpire);
		}

		private void Clean()
		{
			if (_veinId == -1)
				return;

			_worldMapSystem.DisplayManager.HideDisplay(VeinId);
			
			_timerDisplay = null;
		}

		protected override void OnEnable()
		{
			UpdatesManager.AddFixedUpdate(FixedUpdateTimer, this);
			
			base.OnEnable();
		}

		protected override void OnDisable()
		{
			UpdatesManager.RemoveFixedUpdate(FixedUpdateTimer);
			
			Clean();
			
			base.OnDisable();
		}

		protected override void OnDestroy()
		{
			Clean();
			
			base.OnDestroy();
		}

		void UpdateTimer(double time)
		{
			// Fraction of time left, from 1 at spawn down to 0 at expiry.
			float progressBarValue = Convert.ToSingle(time / _originalTimeSpawn);

			// Rounding up means 59.3 and 59.01 both show as 60, so the text changes once per whole
			// second and reaches 0 only at expiry.
			var ceilingTime = Math.Ceiling(time);			

			// The progress bar is only refreshed together with the text, so it also moves in
			// one-second steps.
			if (currentTime.Equals(ceilingTime))
				return;

			currentTime = ceilingTime;

			string timeString = TimeFormater.FormatSeconds(currentTime);

			if (_timerDisplay != null)
			{
				_timerDisplay.SetText(timeString);
				_timerDisplay.SetProgress(progressBarValue);
			}
		}
		void FixedUpdateTimer()
		{
			// Runs on the fixed timestep, so it subtracts fixedDeltaTime rather than the frame
			// delta.
			_secondsToExpire -= Time.fixedDeltaTime;
			// Clamped so the label and bar stop at zero instead of going negative.
			if (_secondsToExpire < 0)
			{
				_secondsToExpire = 0;
			}

			UpdateTimer(_secondsToExpire);
		}
	}
}
