/*
 * Looks up stat formatters by stat id from metadata and turns stat values into display numbers,
 * text, deltas and comparisons. Additive and Multiplicative stats are held as factors around 1, so
 * display and text subtract 1 (1.25 shows as 0.25), deltas add 1 back before passing through Text,
 * and Combine removes one copy of that base. On Start it registers itself with
 * MillenniumStatsSystem and builds its id map, and lookups need that to have happened. A null
 * formatter is treated as plain: no offset, quantity-string text and a Positive direction.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Localization;
using ElroRia.Moonshots.Shared;
using ElroRia.Millennium.Stats;
using UnityEngine;


namespace PELSALIA.Millennium
{
	public class StatFormattingHelper:MonoBehaviour
	{
		public StatFormatter FormatHidden
		{
			get => _formatHidden;
		}
		
		public StatFormatter FormatDefault
		{
			get => _formatDefault;
		}

		[SerializeField]
		[NotNull]
		private StatsMetadata _statsMetadata = null;

		[SerializeField]
		private StatFormatter _formatHidden = null;
		
		[SerializeField]
		private StatFormatter _formatDefault = null;

		/// <summary>
		/// Null until Start runs. A later metadata entry with a repeated id replaces an earlier
		/// one.
		/// </summary>
		private Dictionary<int, StatFormatter> _statFormatters;
		
		private MillenniumStatsSystem _statsSystem = null;
		
		private MillenniumLocalizationSystem _localizationSystem = null;
		
		private void Start()
		{
			_localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
			_statsSystem = Systems.Get<MillenniumStatsSystem>();
			_statsSystem.SetHelper(this);
			
			SetupData();
		}
		
		private void SetupData()
		{
			InitStatFormatters();
		}
		
		private void InitStatFormatters()
		{
			_statFormatters = new Dictionary<int, StatFormatter>();
			
			for (int i = 0; i < _statsMetadata.StatFormatters.Length; i++)
			{
				StatFormatter statFormatter = _statsMetadata.StatFormatters[i];
				_statFormatters[statFormatter.Id] = statFormatter;
			}
		}
		
		public StatFormatter GetStatFormatter(int statId)
		{
			_statFormatters.TryGetValue(statId, out var statFormatter);
			return statFormatter;
		}
		
		public double GetDisplayValue(double value, IModifierStatFormatter formatter)
		{
			if (formatter != null)
			{
				if (formatter.Type == StatModifierType.Additive || formatter.Type == StatModifierType.Multiplicative)
				{
					value -= 1;
				}
			}
			return value;
		}
		
		public double GetDisplayValue(double value, int statId)
		{
			return GetDisplayValue(value, GetStatFormatter(statId));
		}
		
		private string TextFormat(double value, IModifierStatFormatter formatter, string format)
		{
			if (formatter != null && (formatter.Type == StatModifierType.Additive || formatter.Type == StatModifierType.Multiplicative))
			{
				value -= 1;
			}
			// With no formatter or an empty format string, the value falls back to
			// ToQuantityString; otherwise the localization system formats it with the given
			// pattern.
			if (formatter == null || string.IsNullOrEmpty(format))
			{
				return value.ToQuantityString();
			}
			return _localizationSystem.FormattedNumber(value, format);
		}
		
		public string Text(double value, IModifierStatFormatter formatter)
		{
			return TextFormat(value,  formatter, formatter != null ? formatter.Format() : null);
		}
		
		public string Text(double value, IModifierStatFormatter formatter, string section)
		{
			return TextFormat(value,  formatter, formatter != null ? formatter.Format(section) : null);
		}
		
		/// <summary>
		/// For example, factors 1.3 and 1.2 give a delta of 0.1, plus 1 is 1.1, and Text shows 0.1
		/// again after removing the base.
		/// </summary>
		public string TextDelta(double minuend, double subtrahend, IModifierStatFormatter formatter, string section)
		{
			double delta = minuend - subtrahend;
			if (formatter != null)
			{
				if (formatter.Type == StatModifierType.Additive || formatter.Type == StatModifierType.Multiplicative)
				{
					delta += 1;
				}
			}
			return Text(delta, formatter, section);
		}
		
		/// <summary>
		/// Passes the value straight to Text, which removes the base for offset types.
		/// </summary>
		public string TextDeltaInit(double value, IModifierStatFormatter formatter, string section)
		{
			return Text(value, formatter, section);
		}
		
		/// <summary>
		/// For example, Additive 1.2 and 1.1 give 1.2 + 1.1 - 1 = 1.3, Multiplicative gives 1.32,
		/// and Plain 5 and 3 give 8.
		/// </summary>
		public double Combine(double value1, double value2, IModifierStatFormatter formatter)
		{
			if (formatter != null && formatter.Type == StatModifierType.Multiplicative)
			{
				return value1 * value2;
			}
			return value1 + value2 - GetInitValue(formatter);
		}
		
		public double Combine(double value1, double value2, int statId)
		{
			return Combine(value1, value2, GetStatFormatter(statId));
		}
		
		/// <summary>
		/// Same rule as TextDelta but returns the number: 1.3 against 1.2 gives 1.1 for offset
		/// types and 0.1 otherwise.
		/// </summary>
		public double GetDelta(double minuend, double subtrahend, IModifierStatFormatter formatter)
		{
			double delta = minuend - subtrahend;
			if (formatter != null)
			{
				if (formatter.Type == StatModifierType.Additive || formatter.Type == StatModifierType.Multiplicative)
				{
					delta += 1;
				}
			}
			return delta;
		}
		
		public double GetDelta(double minuend, double subtrahend, int statId)
		{
			return GetDelta(minuend, subtrahend, GetStatFormatter(statId));
		}
		
		/// <summary>
		/// Returns the value unchanged, whatever the formatter.
		/// </summary>
		public double GetDeltaInit(double value, IModifierStatFormatter formatter)
		{
			return value;
		}
		
		public double GetInitValue(IModifierStatFormatter formatter)
		{
			return formatter != null && (formatter.Type == StatModifierType.Additive || formatter.Type == StatModifierType.Multiplicative) ? 1 : 0;
		}
		
		public double GetInitValue(int statId)
		{
			return GetInitValue(GetStatFormatter(statId));
		}
		
		/// <summary>
		/// Uses the Approximately extension, so tiny floating-point differences count as equal
		/// before any direction is checked.
		/// </summary>
		public bool IsEqual(double value, double previous)
		{
			return value.Approximately(previous);
		}
		
		/// <summary>
		/// Better means the value moved the way the direction favours, higher for Positive and
		/// lower for Negative. For example, 5 against 3 is Better for Positive and Worse for
		/// Negative.
		/// </summary>
		public StatComparison Compare(double value, double previous, ValueDirection valueDirection)
		{
			if (IsEqual(value, previous))
			{
				return StatComparison.Equal;
			}
			else if (value > previous && valueDirection == ValueDirection.Positive || 
					 value < previous && valueDirection == ValueDirection.Negative)
			{
				return StatComparison.Better;
			}
			return StatComparison.Worse;
		}
		
		public StatComparison Compare(double value, double previous, IStatFormat formatter)
		{
			// A null formatter counts as Positive.
			return Compare(value, previous, formatter != null ? formatter.ValueDirection : ValueDirection.Positive);
		}
		
		public StatComparison Compare(double value, double previous, int statId)
		{
			return Compare(value, previous, GetStatFormatter(statId));
		}
		
		public string Text(double value, int statId)
		{
			return Text(value, GetStatFormatter(statId));
		}
		
		public string Text(double value, int statId, string section)
		{
			return Text(value, GetStatFormatter(statId), section);
		}
	}
}
