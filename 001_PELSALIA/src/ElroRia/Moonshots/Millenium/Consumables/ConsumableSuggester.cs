/*
 * Suggests the cheapest mix of consumables for covering a resource shortfall or a time skip.
 * ProcessMapping must run first: for each mapping it caches the consumables, each with its cost in
 * the player's store and the amount it grants, sorted by amount from largest to smallest. The Get
 * methods read one cached list, recursively enumerate pack combinations that cover the needed
 * amount, and return the option with the lowest total cost. Calling ProcessMapping again with a
 * mapping id that is already cached throws, because the caches use Dictionary.Add.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Consumables.Metadata;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Moonshots.Millenium.Consumables
{
	public class ConsumableSuggester
	{
		/// <summary>
		/// Pairs a target resource id with the quantity one pack grants.
		/// </summary>
		private struct PackageContent
		{
			public int id;

			public long quantity;

			public PackageContent(int id, long quantity)
			{
				this.id = id;
				this.quantity = quantity;
			}
		}

		/// <summary>
		/// Per-consumable price and yield; CostEffective is cost divided by amount, so cost 50 for
		/// 200 units gives 0.25, and an amount of 0 gives Infinity or NaN.
		/// </summary>
		public class ConsumableData
		{
			private ConsumableWod consumable;

			private double cost;

			private long resourceAmount;

			private double costEffective;

			public ConsumableWod Consumable
			{
				get
				{
					return consumable;
				}
			}

			public long ResourceAmount
			{
				get
				{
					return resourceAmount;
				}
			}

			public double Cost
			{
				get
				{
					return cost;
				}
			}

			public double CostEffective
			{
				get
				{
					return costEffective;
				}
			}

			public ConsumableData(ConsumableWod consumable, double cost, long resourceAmount)
			{
				this.consumable = consumable;
				this.cost = cost;
				this.resourceAmount = resourceAmount;
				costEffective = Cost / (double)ResourceAmount;
			}
		}

		/// <summary>
		/// A candidate purchase, keyed by consumable id, with the number of each consumable to buy.
		/// </summary>
		public class ConsumablePackOption
		{
			public class Entry
			{
				private ConsumableData _consumableData;

				private long _consumableAmount;

				public ConsumableData ConsumableData
				{
					get
					{
						return _consumableData;
					}
					set
					{
						_consumableData = value;
					}
				}

				public long ConsumableAmmout
				{
					get
					{
						return _consumableAmount;
					}
					set
					{
						_consumableAmount = value;
					}
				}

				public double TotalCost
				{
					get
					{
						// Unit cost times count; for example, 3 packs at 20 give 60.
						return (double)_consumableAmount * _consumableData.Cost;
					}
				}

				public Entry(ConsumableData consumableData, long consumableAmount)
				{
					_consumableData = consumableData;
					_consumableAmount = consumableAmount;
				}

				public Entry(Entry entry)
				{
					_consumableData = entry._consumableData;
					_consumableAmount = entry._consumableAmount;
				}
			}

			private Dictionary<int, Entry> entries = new Dictionary<int, Entry>();

			public double TotalCost
			{
				get
				{
					double total = 0.0;
					foreach (Entry entry in entries.Values)
					{
						total += entry.TotalCost;
					}
					return total;
				}
			}

			public double TotalResourceAmount
			{
				get
				{
					double total = 0.0;
					foreach (Entry entry in entries.Values)
					{
						total += (double)entry.ConsumableAmmout * (double)entry.ConsumableData.ResourceAmount;
					}
					return total;
				}
			}

			public ConsumablePackOption()
			{
			}

			/// <summary>
			/// Each entry is rebuilt through AddEntry, so the copy has its own Entry objects and
			/// changing its counts leaves the source untouched; ConsumableData instances are
			/// shared.
			/// </summary>
			public ConsumablePackOption(ConsumablePackOption option)
			{
				foreach (Entry value in option.entries.Values)
				{
					AddEntry(value.ConsumableData, value.ConsumableAmmout);
				}
			}

			/// <summary>
			/// Adding a consumable that is already present raises its count instead of adding a
			/// second entry.
			/// </summary>
			public void AddEntry(ConsumableData data, long amount = 1L)
			{
				int id = data.Consumable.Id;
				if (entries.ContainsKey(id))
				{
					Entry entry = entries[id];
					entry.ConsumableAmmout += amount;
				}
				else
				{
					entries.Add(id, new Entry(data, amount));
				}
			}

			public Entry[] GetEntries()
			{
				return IEnumerableExtensions.ToArray(entries.Values);
			}
		}

		private Dictionary<long, List<ConsumableData>> _resourcesPacksCache = new Dictionary<long, List<ConsumableData>>();

		private Dictionary<long, List<ConsumableData>> _timeSkipsCache = new Dictionary<long, List<ConsumableData>>();

		/// <summary>
		/// A reference whose lookup throws is logged and skipped, and the rest of its mapping is
		/// still cached. One case is a consumable with no pack content, which makes
		/// resourcesPackages[0] out of range.
		/// </summary>
		public void ProcessMapping(IList<ResourceInstantBuyMapping> mapping, Dictionary<int, PackWod> packs)
		{
			ConsumablesSystem consumablesSystem = Systems.Get<ConsumablesSystem>();
			int count = mapping.Count;
			for (int i = 0; i < count; i++)
			{
				List<ConsumableData> consumables = new List<ConsumableData>();
				int referenceCount = mapping[i].ConsumableReferences.Count;
				for (int j = 0; j < referenceCount; j++)
				{
					try
					{
						int wodId = mapping[i].ConsumableReferences[j].Id;
						ConsumableWod consumableByWod = consumablesSystem.GetConsumableByWod(wodId);
						List<PackageContent> resourcesPackages = GetResourcesPackages(consumableByWod, packs);
						int index = consumableByWod.ConsumableStores.FindIndex((ConsumableStoreWod storeWod) => storeWod.TargetStoreWodId == consumablesSystem.PlayerStoreId);
						// The cost is the Quantity of the store entry that matches the player's
						// store.
						double consumableCost = (double)GetConsumableCost(consumableByWod, index + 1, index);
						long quantity = resourcesPackages[0].quantity;
						ConsumableData item = new ConsumableData(consumableByWod, consumableCost, quantity);
						consumables.Add(item);
					}
					catch (Exception ex)
					{
						Debug.Log(ex.Message);
					}
				}
				// Sorts from largest to smallest amount; a difference outside the int range makes
				// Convert.ToInt32 throw OverflowException, which nothing here catches.
				consumables.Sort((ConsumableData x, ConsumableData y) => Convert.ToInt32(y.ResourceAmount - x.ResourceAmount));
				_resourcesPacksCache.Add(mapping[i].Id, consumables);
			}
		}

		/// <summary>
		/// Same flow as the resource overload, but the amount is the seconds skipped by the
		/// consumable's time skip; a consumable with no time skip leaves an empty list, the [0]
		/// read throws, and that consumable is skipped.
		/// </summary>
		public void ProcessMapping(IList<TimeSkipInstantBuyMapping> mapping, Dictionary<int, TimeSkipWod> timeSkips)
		{
			ConsumablesSystem consumablesSystem = Systems.Get<ConsumablesSystem>();
			int count = mapping.Count;
			for (int i = 0; i < count; i++)
			{
				TimeSkipInstantBuyMapping timeSkipInstantBuyMapping = mapping[i];
				int referenceCount = timeSkipInstantBuyMapping.ConsumableReferences.Count;
				List<ConsumableData> consumables = new List<ConsumableData>(referenceCount);
				for (int j = 0; j < referenceCount; j++)
				{
					try
					{
						int wodId = timeSkipInstantBuyMapping.ConsumableReferences[j].Id;
						ConsumableWod consumableByWod = consumablesSystem.GetConsumableByWod(wodId);
						List<TimeSkipWod> consumableTimeSkips = GetTimeSkips(consumableByWod, timeSkips);
						int index = consumableByWod.ConsumableStores.FindIndex((ConsumableStoreWod storeWod) => storeWod.TargetStoreWodId == consumablesSystem.PlayerStoreId);
						double consumableCost = (double)GetConsumableCost(consumableByWod, index + 1, index);
						long timeSkippedSeconds = consumableTimeSkips[0].PrimaryEffect.TimeSkippedSeconds;
						ConsumableData item = new ConsumableData(consumableByWod, consumableCost, timeSkippedSeconds);
						consumables.Add(item);
					}
					catch (Exception ex)
					{
						UnityEngine.Debug.Log(ex.Message);
					}
				}
				consumables.Sort((ConsumableData x, ConsumableData y) => Convert.ToInt32(y.ResourceAmount - x.ResourceAmount));
				_timeSkipsCache.Add(timeSkipInstantBuyMapping.Id, consumables);
			}
		}

		/// <summary>
		/// Throws when the store list has fewer than expectedSize entries; for example, index 2
		/// needs at least 3 stores.
		/// </summary>
		private double GetConsumableCost(ConsumableWod consumableWod, int expectedSize, int index)
		{
			if (index >= expectedSize)
			{
				throw new ArgumentOutOfRangeException("index", index, "The index is bigger than the expected size");
			}
			if (consumableWod.ConsumableStores.Count < expectedSize)
			{
				throw new Exception("The size of cost list is different than expected");
			}
			return consumableWod.ConsumableStores[index].Quantity;
		}

		private List<PackageContent> GetResourcesPackages(ConsumableWod consumableWod, Dictionary<int, PackWod> packs)
		{
			List<PackageContent> list = new List<PackageContent>();
			int targetContentWodId = consumableWod.TargetContentWodId;
			List<PackageContent> packageContent = GetPackageContent(targetContentWodId, packs);
			list.AddRange(packageContent);
			return list;
		}

		private List<TimeSkipWod> GetTimeSkips(ConsumableWod consumableWod, Dictionary<int, TimeSkipWod> timeSkips)
		{
			List<TimeSkipWod> list = new List<TimeSkipWod>();
			int targetContentWodId = consumableWod.TargetContentWodId;
			TimeSkipWod timeSkipList = GetTimeSkipList(targetContentWodId, timeSkips);
			if (timeSkipList != null)
			{
				list.Add(timeSkipList);
			}
			return list;
		}

		private TimeSkipWod GetTimeSkipList(int targetId, Dictionary<int, TimeSkipWod> timeSkips)
		{
			TimeSkipWod result = null;
			if (timeSkips.ContainsKey(targetId))
			{
				result = timeSkips[targetId];
			}
			return result;
		}

		/// <summary>
		/// Looks up the pack by the consumable's TargetContentWodId and returns at most one entry,
		/// taken from the pack's primary effect; a missing pack gives an empty list.
		/// </summary>
		private List<PackageContent> GetPackageContent(int targetId, Dictionary<int, PackWod> packs)
		{
			List<PackageContent> list = new List<PackageContent>();
			if (packs.ContainsKey(targetId))
			{
				PackWod packWod = packs[targetId];
				long value = packWod.PrimaryEffect.Value;
				int targetResourceWodId = packWod.PrimaryEffect.TargetResourceWodId;
				list.Add(new PackageContent(targetResourceWodId, value));
			}
			return list;
		}

		/// <summary>
		/// Walks the list from largest to smallest amount and keeps everything up to and including
		/// the first pack that fits within the need. For amounts 1000, 500 and 100, a need of 600
		/// keeps 1000 and 500, and a need of 300 keeps all three.
		/// </summary>
		private List<ConsumableData> filterHigherAmount(List<ConsumableData> consumableDatas, double totalAmountNeeded)
		{
			List<ConsumableData> list = new List<ConsumableData>();
			int count = consumableDatas.Count;
			for (int i = 0; i < count; i++)
			{
				ConsumableData consumableData = consumableDatas[i];
				list.Add(consumableData);
				if (consumableData.ResourceAmount <= totalAmountNeeded)
				{
					break;
				}
			}
			return list;
		}

		/// <summary>
		/// Returns null when the resource has no cached list. An empty cached list or a need
		/// already met can leave no option, and null is then returned.
		/// </summary>
		public ConsumablePackOption GetBestResourcePackOption(long resourceId, long totalResourcesNeeded)
		{
			// The need is reduced by what the player already holds: 500 needed with 200 held
			// leaves 300. If the holding covers the need, the result is zero or negative, so with
			// positive pack amounts every pack passes the filter and becomes a one-pack option.
			if (_resourcesPacksCache.TryGetValue(resourceId, out List<ConsumableData> value))
			{
				long possesedResourceQuantity = Systems.Get<MillenniumStatsSystem>().GetPossesedResourceQuantity((int)resourceId);
				long totalAmountNeeded = totalResourcesNeeded - possesedResourceQuantity;
				List<ConsumablePackOption> bestOptions = GetBestOptions(value, totalAmountNeeded);
				// Cheapest first. Costs differ by a rounded double, so 10.3 and 10.1 (difference
				// 0.2, rounded to 0) compare as equal.
				bestOptions.Sort((ConsumablePackOption x, ConsumablePackOption y) => Convert.ToInt32(x.TotalCost - y.TotalCost));
				return bestOptions.Count > 0 ? bestOptions[0] : null;
			}
			return null;
		}

		/// <summary>
		/// Unlike the resource variant, nothing already held is subtracted from the time to skip; a
		/// missing or empty cache entry returns null.
		/// </summary>
		public ConsumablePackOption GetBestTimeSkipOption(long timeSkipId, long totalTimeToSkip)
		{
			ConsumablePackOption consumablePackOption = null;
			List<ConsumableData> value = null;
			_timeSkipsCache.TryGetValue(timeSkipId, out value);
			if (value != null && value.Count > 0)
			{
				List<ConsumablePackOption> bestOptions = GetBestOptions(value, totalTimeToSkip);
				bestOptions.Sort((ConsumablePackOption x, ConsumablePackOption y) => Convert.ToInt32(x.TotalCost - y.TotalCost));
				consumablePackOption = bestOptions[0];
			}
			return consumablePackOption;
		}

		private List<ConsumablePackOption> GetBestOptions(List<ConsumableData> consumableDatas, long totalAmountNeeded)
		{
			return GetBestOptionsRecursive(consumableDatas, totalAmountNeeded, new ConsumablePackOption());
		}

		/// <summary>
		/// For each candidate, one pack that covers the need becomes its own option. Otherwise the
		/// pack is used as many whole times as fit, and the remainder is covered recursively. For
		/// amounts 1000, 500 and 100 with a need of 1200, 1000 is added once, and the recursion on
		/// 200 yields {1000×2}, {1000, 500} and {1000, 100×2}.
		/// </summary>
		private List<ConsumablePackOption> GetBestOptionsRecursive(List<ConsumableData> consumableDatas, long totalAmountNeeded, ConsumablePackOption rootOption)
		{
			List<ConsumablePackOption> packOptions = new List<ConsumablePackOption>();
			List<ConsumableData> candidates = filterHigherAmount(consumableDatas, totalAmountNeeded);
			int count = candidates.Count;
			for (int i = 0; i < count; i++)
			{
				ConsumableData consumableData = candidates[i];
				if (consumableData.ResourceAmount >= totalAmountNeeded)
				{
					ConsumablePackOption consumablePackOption = new ConsumablePackOption(rootOption);
					consumablePackOption.AddEntry(consumableData);
					packOptions.Add(consumablePackOption);
					continue;
				}
				// Integer division; a cached amount of 0 with a positive need throws
				// DivideByZeroException here.
				long packCount = totalAmountNeeded / consumableData.ResourceAmount;
				long coveredAmount = consumableData.ResourceAmount * packCount;
				long remainingAmount = totalAmountNeeded - coveredAmount;
				if (remainingAmount > 0)
				{
					// This writes into rootOption itself, not a copy, so the entry stays for later
					// candidates in this loop and for the caller's own loop.
					rootOption.AddEntry(consumableData, Convert.ToInt32(packCount));
					packOptions.AddRange(GetBestOptionsRecursive(consumableDatas, remainingAmount, rootOption));
				}
				else
				{
					ConsumablePackOption finishedOption = new ConsumablePackOption(rootOption);
					finishedOption.AddEntry(consumableData, packCount);
					packOptions.Add(finishedOption);
				}
			}
			return packOptions;
		}
	}
}
