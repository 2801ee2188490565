using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Hud.Widgets.HudHeader
{
	public class ResourceBar : Widget<ResourceBarModel>
	{
		[SerializeField] private List<ResourceBarEntry> _resourceEntries;

		/// <summary>
		/// When stats are not loaded yet, waits for StatsUpdatedEvent and stops listening after the
		/// first successful fill.
		/// </summary>
		protected override IPromise InitializeData()
		{
			//When the resources are fetched from the server, update the values
			if (!UpdateData())
			{
				EventsManager.AddListener<StatsUpdatedEvent>(OnStatsUpdatedEvent);
			}
			
			return Promise.Resolved();
		}

		private void OnStatsUpdatedEvent(StatsUpdatedEvent statsUpdated)
		{
			if (UpdateData())
			{
				EventsManager.RemoveListener<StatsUpdatedEvent>(OnStatsUpdatedEvent);
			}
		}

		/// <summary>
		/// A bar disposed or destroyed before the stats arrived stops waiting for them.
		/// </summary>
		protected override void RemoveListeners()
		{
			EventsManager.RemoveListener<StatsUpdatedEvent>(OnStatsUpdatedEvent);
			base.RemoveListeners();
		}
		
		private bool UpdateData()
		{
			if (Model.Resources != null && Model.Resources.Count > 0)
			{
				// Indexes Model.Resources with the entry index, so there must be at least as many
				// resources as serialized entries.
				for (int i = 0; i < _resourceEntries.Count; i++)
				{
					Debug.Log("Update Data: " + Model.Resources[i].PossessedStat.Id);
					_resourceEntries[i].Model = Model.Resources[i];
				}

				return true;
			}

			return false;
		}
	}
}
