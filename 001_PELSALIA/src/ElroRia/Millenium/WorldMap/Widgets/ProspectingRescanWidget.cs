/*
 * Shows a progress bar while the prospecting area is being rescanned, and disposes itself once the
 * rescan time has passed. Awake sizes the slider from the scan downtime stat. InitializeData fixes
 * an absolute end time. UpdateProgress runs every frame once AddListeners registers it; it fills
 * the slider and compares the clock against that end time.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Prospecting;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.WorldMap.Widgets {
	
	/// <summary>
	/// This widget is used to display feedback to the user on an ongoing rescan
	/// </summary>
	[RequireComponent(typeof(CanvasGroup))]
	public class ProspectingRescanWidget : Widget<WidgetParameters> {
		
		#region Serialized variables

		[SerializeField] private Slider _progress;
		[SerializeField] private TextMoonshots _text;
		[SerializeField] private LocalizationKey _rescanningKey;

		#endregion

		#region Private variables

		private ProspectingSystem _prospectingSystem;
		private double _timeTotal;
		private double _timeEnd;

		#endregion
		#region Unity methods

		protected override void Awake() {
			_prospectingSystem = Systems.Get<ProspectingSystem>();
			StatsMetadata metadata = Systems.Get<MillenniumStatsSystem>().StatsMetadata;
			// The total span is the downtime stat plus the rescan padding. For example, 30 s of
			// downtime and 5 s of padding give 35, which also becomes the slider maximum.
			_timeTotal = metadata.GetGameConstantValueStat(_prospectingSystem.ProspectingGenerationScanDowntimeSecondsId).Value + _prospectingSystem.RescanPadding;
			_progress.maxValue = (float)_timeTotal;
			
			LocalizationSystem localizationSystem = Systems.Get<LocalizationSystem>();
			string st = localizationSystem.Text(_rescanningKey);
			// If the lookup comes back empty, the label keeps the text already set on the prefab.
			if (!string.IsNullOrEmpty(st)) {
				_text.text = st;
			}
			
			base.Awake();
		}

		protected override void AddListeners() {
			UpdatesManager.AddUpdate(UpdateProgress);
			base.AddListeners();
		}

		protected override void RemoveListeners() {
			UpdatesManager.RemoveUpdate(UpdateProgress);
			base.RemoveListeners();
		}
		#endregion

		protected override IPromise InitializeData() { 
			// The end time is absolute: the current time plus the seconds left until renewal plus
			// the padding. UpdateProgress compares the clock against it.
			_timeEnd = TimestampUtil.CurrentTime + _prospectingSystem.SecondsUntilNextRenewal + _prospectingSystem.RescanPadding;
			return Promise.Resolved();
		}

		private void UpdateProgress() {
			if (TimestampUtil.CurrentTime > _timeEnd) {
				Dispose();
				return;
			}
			// With a total of 35 and padding of 5, 10 s left until renewal puts the slider at 35 -
			// 5 - 10 = 20.
			_progress.value = (float)(_timeTotal - _prospectingSystem.RescanPadding - _prospectingSystem.SecondsUntilNextRenewal);
		}
		
	}
}
