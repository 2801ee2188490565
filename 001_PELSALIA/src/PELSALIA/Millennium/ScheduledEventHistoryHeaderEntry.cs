/*
 * Header for a past event entry, showing the event title and its start and end time as local
 * dates. Both times are taken relative to the past events update time from ScheduledEventsSystem.
 * Each is formatted as day.month.year hour:minute in the culture of the current language and
 * inserted into one localized timestamp text. The labels are set on initialization and again
 * whenever the data changes.
 */
using System;
using System.Globalization;
using ElroRia.Millenium.Localization;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	[Serializable]
	public class ScheduledEventHistoryHeaderEntry : Widget<ScheduledEventWidgetParameters>
	{
		[SerializeField]
		[SerializedInterface(typeof(IStyledTextComponent))]
		private UnityEngine.Object _labelTitle;
		[SerializeField]
		[SerializedInterface(typeof(IStyledTextComponent))]
		private UnityEngine.Object _labelTimestamp;
		[SerializeField]
		private LocalizationKey _eventTimestampKey;
		private ScheduledEventsSystem _scheduledEventsSystem;
		private MillenniumLocalizationSystem _localizationSystem;

		protected override IPromise InitializeData()
		{
			// Both systems are resolved before ApplyParameters, which uses each of them.
			_scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
			_localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
			ApplyParameters(Model);
			return Promise.Resolved();
		}

		/// <summary>
		/// Reads the event from Model; the start time comes from a static helper call, the end time
		/// from the system's helper instance.
		/// </summary>
		public override void ApplyParameters(ScheduledEventWidgetParameters parameters)
		{
			double startTimestamp =
				ScheduledEventsHelper
					.GetStartTime(Model.ScheduledEvent, _scheduledEventsSystem.GetPastEventsUpdateTime());
			double endTimestamp =
				_scheduledEventsSystem.Helper
					.GetEndTime(Model.ScheduledEvent, _scheduledEventsSystem.GetPastEventsUpdateTime());

			((IStyledTextComponent)_labelTitle).Text = _scheduledEventsSystem.Helper.GetTitle(Model.ScheduledEvent);
			((IStyledTextComponent)_labelTimestamp).Text = _localizationSystem.Text(
				_eventTimestampKey, GetDateString(startTimestamp), GetDateString(endTimestamp));
		}

		private string GetDateString(double timestamp)
		{
			// The timestamp is converted to a DateTime in the device's local time zone before
			// formatting; CreateSpecificCulture throws if CurrentLanguage is not a culture name it
			// recognizes.
			DateTime localTime = TimestampUtil.ConvertToDateTime(timestamp).ToLocalTime();
			return localTime.ToString("dd.MM.yyyy HH:mm",
				CultureInfo.CreateSpecificCulture(_localizationSystem.CurrentLanguage));
		}

		protected override IPromise OnDataChanged()
		{
			ApplyParameters(Model);
			return base.OnDataChanged();
		}
	}
}
