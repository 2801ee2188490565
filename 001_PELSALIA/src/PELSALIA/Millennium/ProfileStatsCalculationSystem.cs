/*
 * Builds the profile screen's stat summaries. For each profile stat of a requested type, it folds
 * the current values of the linked modifiers, grouped by modifier type, into display entries that
 * carry a formatter. SetupData lazily indexes the metadata into three maps, linking a profile stat
 * to every modifier whose categorization is one of its target stats. GetProfileStats reads live
 * modifier values from MillenniumStatsSystem and picks formatters through its
 * StatFormattingHelper. AwakeSystem and PostAwakeSystem must both run first, because they set the
 * folding delegates and the stats system.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using ElroRia.Millennium.Stats;
using UnityEngine;
using UnityEngine.Serialization;

namespace PELSALIA.Millennium
{
	
	public class ProfileStatsCalculationSystem:MonoBehaviour, ISystem
	{
		
		[SerializeField]
		[NotNull]
		private StatsMetadata _statsMetadata = null;
		
		[SerializeField]
		[FormerlySerializedAs("_valueNoneNone")]
		private LocalizationKey _formatHidden = null;
		
		/// <summary>
		/// Modifier metadata by id. When ids repeat, the later metadata entry wins.
		/// </summary>
		private Dictionary<int, StatModifierWod> _statModifiers = new Dictionary<int, StatModifierWod>();
		
		/// <summary>
		/// Keyed by StatCategorizationWodId. Each list keeps metadata order, including any repeated
		/// entries.
		/// </summary>
		private Dictionary<int, List<StatModifierWod>> _statModifiersByCategorization = new Dictionary<int, List<StatModifierWod>>();
		
		/// <summary>
		/// Maps profile stat id to modifier type to modifier ids. The sets drop a modifier that is
		/// reached through two target stats.
		/// </summary>
		private Dictionary<int, Dictionary<StatModifierType, HashSet<int>>> _statModifiersByProfileStat = new Dictionary<int, Dictionary<StatModifierType, HashSet<int>>>();
		
		private MillenniumStatsSystem _statsSystem = null;
		
		private Func<double, double, double> _sum;
		
		private Func<double, double, double> _multiplication;
		
		private bool _setupDataComplete = false;
		
		/// <summary>
		/// Every modifier Source found in the metadata. GetSources returns this same set instance,
		/// so a caller that changes it changes this system's set.
		/// </summary>
		private HashSet<string> _sources = new HashSet<string>();
		
		public void AwakeSystem()
		{
			// Folding functions for GetModifiersValue: sums for Plain, Additive and OnTop, and a
			// product for Multiplicative.
			_sum = (modifier1, modifier2) => modifier1 + modifier2;
			_multiplication = (modifier1, modifier2) => modifier1 * modifier2;
		}
		
		public void PostAwakeSystem()
		{
			_statsSystem = Systems.Get<MillenniumStatsSystem>();
		}

		private void OnDestroy()
		{
			this.Listeners().RemoveAll();
		}

		/// <summary>
		/// Runs lazily on the first GetProfileStats or GetSources call and only once, so metadata
		/// changes after that are not picked up.
		/// </summary>
		private void SetupData()
		{
			if (_setupDataComplete)
			{
				return;
			}
			//Setup stat modifiers and categorization 
			for (int i = 0; i < _statsMetadata.StatModifiers.Length; i++)
			{
				StatModifierWod statModifier = _statsMetadata.StatModifiers[i];
				// Sources are collected here whether or not the modifier is ever linked to a
				// profile stat.
				_sources.Add(statModifier.Source);
				_statModifiers[statModifier.Id] = statModifier;
				if (!_statModifiersByCategorization.TryGetValue(statModifier.StatCategorizationWodId, out var modifiersByCategorization))
				{
					_statModifiersByCategorization[statModifier.StatCategorizationWodId] = modifiersByCategorization = new List<StatModifierWod>();
				}
				modifiersByCategorization.Add(statModifier);
			}
			// Setup modifiers by profile stat
			for (int i = 0; i < _statsMetadata.ProfileStatsAndBoosts.Length; i++)
			{
				ProfileStatsAndBoostsWod profileStatsAndBoosts = _statsMetadata.ProfileStatsAndBoosts[i];
				// A null TargetStats counts as having no targets.
				for (int j = 0; j < (profileStatsAndBoosts.TargetStats?.Count ?? 0); j++)
				{
					_statModifiersByCategorization.TryGetValue(profileStatsAndBoosts.TargetStats[j].TargetWodId, out var modifiersByCategorization);
					// A target whose categorization has no modifiers adds nothing.
					if (modifiersByCategorization == null)
					{
						continue;
					}
					for (int k = 0; k < modifiersByCategorization.Count; k++)
					{
						AddStatModifier(profileStatsAndBoosts.Id, modifiersByCategorization[k]);
					}
				}
			}
			_setupDataComplete = true;
		}
		
		/// <summary>
		/// Creates the nested dictionary and set on first use, so later lookups can assume both
		/// exist for any profile stat that has links.
		/// </summary>
		private void AddStatModifier(int profileStatId, StatModifierWod statModifier)
		{
			if (!_statModifiersByProfileStat.TryGetValue(profileStatId, out var modifiersByProfileStat))
			{
				_statModifiersByProfileStat[profileStatId] = modifiersByProfileStat = new Dictionary<StatModifierType, HashSet<int>>();
			}
			if (!modifiersByProfileStat.TryGetValue(statModifier.Type, out var modifierIdsByType))
			{
				modifiersByProfileStat[statModifier.Type] = modifierIdsByType = new HashSet<int>();
			}
			modifierIdsByType.Add(statModifier.Id);
		}
		
		private Dictionary<StatModifierType, HashSet<int>> GetStatModifiers(int profileStatId)
		{
			_statModifiersByProfileStat.TryGetValue(profileStatId, out var modifiers);
			// An unknown profile stat gets an empty map. The folds then return their start values,
			// no display info is added, and GetProfileStats drops the entry.
			return modifiers ?? new Dictionary<StatModifierType, HashSet<int>>();
		}


		public HashSet<string> GetSources()
		{
			SetupData();
			return _sources;
		}
		
		/// <summary>
		/// A null sources set counts every modifier. A non-null set keeps only modifiers whose
		/// Source is in it, and only for the values; see AddStatDisplayInfo.
		/// </summary>
		public List<StatDisplayEntry> GetProfileStats(ProfileStatsAndBoostType profileStatsAndBoostType, HashSet<string> sources = null)
		{
			SetupData();
			List<StatDisplayEntry> profileStats = new List<StatDisplayEntry>();
			for (int i = 0; i < _statsMetadata.ProfileStatsAndBoosts.Length; i++)
			{
				ProfileStatsAndBoostsWod profileStatsAndBoosts = _statsMetadata.ProfileStatsAndBoosts[i];
				if (profileStatsAndBoosts.Type != profileStatsAndBoostType)
				{
					continue;
				}
				StatDisplayEntry statDisplayEntry = GetStatDisplayEntry(profileStatsAndBoosts, sources);
				// Profile stats with no displayable modifier of any type are left out of the
				// result.
				if (statDisplayEntry.DisplayInfos.Count > 0)
				{
					profileStats.Add(statDisplayEntry);
				}
			}
			return profileStats;
		}
		
		private StatDisplayEntry GetStatDisplayEntry(ProfileStatsAndBoostsWod profileStatsAndBoosts, HashSet<string> sources = null)
		{
			int statId = profileStatsAndBoosts.Id;
			Dictionary<StatModifierType, HashSet<int>> modifiers = GetStatModifiers(statId);
			// Plain and OnTop start at 0 and Multiplicative at 1. Additive starts at 1 and adds
			// each modifier minus 1, so modifiers 1.2 and 1.1 give 1.3 as Additive and 1.32 as
			// Multiplicative.
			double sumModifiersFirstPlain = GetModifiersValue(modifiers, StatModifierType.Plain, _sum, 0f, sources);
			double multModifierAll = GetModifiersValue(modifiers, StatModifierType.Multiplicative, _multiplication, 1f, sources);
			double sumModifiersAll = GetModifiersValue(modifiers, StatModifierType.Additive, _sum, 1f, sources);
			double sumModifiersLast = GetModifiersValue(modifiers, StatModifierType.OnTop, _sum, 0f, sources);

			StatDisplayEntry statDisplayEntry = new StatDisplayEntry
			{
				StatId = statId,
				DisplayInfos = new List<StatDisplayInfo>()
			};
			// Plain and OnTop are shown as one entry, using the Plain formatter, or the OnTop one when no Plain modifier is shown.
			if (modifiers.ContainsKey(StatModifierType.Plain) || modifiers.ContainsKey(StatModifierType.OnTop))
			{
				// Both branches pass the same combined value; for example, Plain 5 and OnTop 3
				// show as 8.
				AddStatDisplayInfo(ref statDisplayEntry, modifiers, StatModifierType.Plain, sumModifiersFirstPlain + sumModifiersLast);
				if (statDisplayEntry.DisplayInfos.Count == 0)
				{
					AddStatDisplayInfo(ref statDisplayEntry, modifiers, StatModifierType.OnTop, sumModifiersFirstPlain + sumModifiersLast);
				}
			}
			// InitValue 1 marks these values as factors around one; the Plain and OnTop entry
			// keeps the default of 0.
			AddStatDisplayInfo(ref statDisplayEntry, modifiers, StatModifierType.Additive, sumModifiersAll, 1);
			AddStatDisplayInfo(ref statDisplayEntry, modifiers, StatModifierType.Multiplicative, multModifierAll, 1);
			return statDisplayEntry;
		}
		
		/// <summary>
		/// Adds at most one info for the type, and only when a modifier of that type exists and
		/// passes DisplayStatModifier. The sources filter is not applied here, so a type whose
		/// modifiers were all filtered out still shows its start value.
		/// </summary>
		private void AddStatDisplayInfo(ref StatDisplayEntry statDisplayEntry, Dictionary<StatModifierType, HashSet<int>> modifiers, StatModifierType modifierType, double value, double initValue = 0f)
		{
			modifiers.TryGetValue(modifierType, out var typeStatModifiers);
			if (typeStatModifiers != null)
			{
				IModifierStatFormatter statModifierFormat = GetStatModifierFormat(typeStatModifiers);
				foreach (var statModifierId in typeStatModifiers)
				{
					_statModifiers.TryGetValue(statModifierId, out var statModifier);
					if(statModifier == null || !DisplayStatModifier(statModifier))
					{
						continue;
					}
					statDisplayEntry.DisplayInfos.Add(new StatDisplayInfo{ Value = value, InitValue = initValue, Formatter = statModifierFormat});
					return;
				}
			}
		}
		
		/// <summary>
		/// Returns the formatter of the first displayable modifier whose formatter exists and does
		/// not format to the hidden key, otherwise FormatHidden. HashSet enumeration order is
		/// unspecified, so when several modifiers qualify, which one wins is not fixed.
		/// </summary>
		private IModifierStatFormatter GetStatModifierFormat(HashSet<int> typeStatModifiers)
		{
			foreach (var statModifierId in typeStatModifiers)
			{
				_statModifiers.TryGetValue(statModifierId, out var statModifier);
				var format = _statsSystem.StatFormattingHelper.GetStatFormatter(statModifierId);
				// Format() is called without a section when it is compared with the hidden key.
				if(statModifier == null || !DisplayStatModifier(statModifier) || format == null || format.Format() == _formatHidden.Key)
				{
					continue;
				}
				return format;
			}
			return _statsSystem.StatFormattingHelper.FormatHidden;
		}

		/// <summary>
		/// Base-stat modifiers are hidden only when they are Plain or OnTop; base Additive and
		/// Multiplicative modifiers still count.
		/// </summary>
		private bool DisplayStatModifier(StatModifierWod statModifier)
		{
			return !statModifier.IsBaseStat || (statModifier.Type != StatModifierType.Plain && statModifier.Type != StatModifierType.OnTop);
		}

		private double GetModifiersValue(Dictionary<StatModifierType, HashSet<int>> modifiers, StatModifierType statModifierType, Func<double, double, double> func, double initValue = 0f, HashSet<string> sources = null)
		{
			double value = initValue;
			if (modifiers == null)
			{
				return value;
			}
			modifiers.TryGetValue(statModifierType, out var modifierStatsByType);
			if (modifierStatsByType == null)
			{
				return value;
			}
			foreach (var statModifierId in modifierStatsByType)
			{
				_statModifiers.TryGetValue(statModifierId, out var statModifier);
				// && binds tighter than ||, so the source test applies only when sources is not
				// null.
				if (statModifier == null || sources != null && !sources.Contains(statModifier.Source) || !DisplayStatModifier(statModifier))
				{
					continue;
				}
				// Values are read from MillenniumStatsSystem by modifier id on every call, so
				// results follow the current stats rather than the cached metadata.
				double statModifierValue = _statsSystem.GetStatValueById(statModifierId);
				if (statModifier.Type == StatModifierType.Additive)
				{
					// Additive modifiers are factors such as 1.2; subtracting 1 turns them into
					// the 0.2 bonus that the sum stacks.
					statModifierValue -= 1f;
				}
				value = func(value, statModifierValue);
			}
			return value;
		}
	}
}
