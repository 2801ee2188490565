/*
 * Fills the header's resource list with one entry per resource held by MillenniumStatsSystem, in
 * that system's order. Each entry carries the resource id and the shop sub-category that the
 * serialized links map to it, and then the list widget is spawned with those entries.
 */
using System.Collections.Generic;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Hud.Widgets.HudHeader
{
	public class HudHeaderResources : Widget<HudHeaderResourcesParameters>
	{
		[SerializeField]
		[SlotConstrain(typeof(EntryList))]
		protected EntryListSlotContent Resources;
		
		[SerializeField]
		private List<WodIdLinkAsset> _subCategoryLinks = new List<WodIdLinkAsset>();

		protected override IPromise InitializeData()
		{
			// Entries are assigned before spawning so that the list is created with them.
			Resources.Parameters.EntriesParameters = GetEntriesParameters();
			return Promise.All(
				SpawnContentInLayout(Resources, Resources.Parameters));
		}

		private List<object> GetEntriesParameters()
		{
			var entriesParameters = new List<object>();
			
			var millenniumStatsSystem = Systems.Get<MillenniumStatsSystem>();

			for (int index = 0; index < millenniumStatsSystem.Resources.Count; index++)
			{
				var wodId = millenniumStatsSystem.Resources[index].PossessedStat.Id;
				var shopSubCategory = GetShopSubCategory(wodId);
				entriesParameters.Add(new HudHeaderResourceEntryParameters().Set(wodId, shopSubCategory));
			}
			
			return entriesParameters;
		}

		/// <summary>
		/// Returns the target of the first link whose id matches, or -1 if none does; e.g. with
		/// links {5→12, 5→30}, resource 5 gives 12 and resource 7 gives -1.
		/// </summary>
		private int GetShopSubCategory(int resourceId)
		{
			int shopSubCategory = -1;
			
			for (int index = 0; index < _subCategoryLinks.Count; index++)
			{
				if (_subCategoryLinks[index].WodId.Id == resourceId)
				{
					shopSubCategory = _subCategoryLinks[index].TargetId;
					break;
				}
			}

			return shopSubCategory;
		}
	}
}
