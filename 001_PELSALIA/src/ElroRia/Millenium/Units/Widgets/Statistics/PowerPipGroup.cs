/*
 * Builds a row of pip images for a widget. The model's TotalPips sets how many images there are,
 * and the first ActivePips of them get the on colour while the rest get the off colour. The list
 * is then spawned through the entry-list slot.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Units.Widgets.Statistics
{
	public class PowerPipGroup : Widget<PowerPipGroupParameters>
	{
		[SerializeField] [SlotConstrain(typeof(EntryList))] protected EntryListSlotContent PipList;
		[SerializeField] private Sprite _pipImage;
		[SerializeField] private ColorReference _pipOnColor;
		[SerializeField] private ColorReference _pipOffColor;

		protected override IPromise InitializeData()
		{
			PipList.Parameters.EntriesParameters = CreatePipParamList();
			return Promise.All(SpawnContentInLayout(PipList, PipList.Parameters));
		}

		private List<object> CreatePipParamList()
		{
			List<object> pipParamList = new List<object>();
			// Counts from 1, so with TotalPips 4 and ActivePips 2, pips 1 and 2 are on and pips 3
			// and 4 are off; a total of 0 or less leaves the list empty.
			for(int i = 1; i <= Model.TotalPips; i++)
			{
				pipParamList.Add(new ImageParameters()
				{
					Sprite = _pipImage,
					ImageType = Image.Type.Sliced,
					FillCenter = true,
					Color = (i <= Model.ActivePips ? _pipOnColor : _pipOffColor)
				});
			}
			return pipParamList;
		}
	}

	public class PowerPipGroupParameters : WidgetParameters
	{
		public int TotalPips;
		public int ActivePips;

		public PowerPipGroupParameters(int activePips, int totalPips)
		{
			ActivePips = activePips;
			TotalPips = totalPips;
		}

		/// <summary>
		/// Defaults to four pips with two of them active.
		/// </summary>
		public PowerPipGroupParameters()
		{
			TotalPips = 4;
			ActivePips = 2;
		}
	}
}
