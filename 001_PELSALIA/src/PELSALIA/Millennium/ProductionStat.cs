/*
 * Exposes the numeric ids of the possessed, capacity and production stats, which are assigned as
 * WodIdAsset references in the Unity inspector; each getter reads the asset's Id on every call.
 */
using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	[Serializable]
	public class ProductionStat
	{
		[SerializeField]
		private WodIdAsset _possessedWodId;

		[SerializeField]
		private WodIdAsset _capacityWodId;

		[SerializeField]
		private WodIdAsset _productionWodId;

		public int PossessedWodId
		{
			get
			{
				return _possessedWodId.Id;
			}
		}

		public int CapacityWodId
		{
			get
			{
				return _capacityWodId.Id;
			}
		}

		public int ProductionWodId
		{
			get
			{
				return _productionWodId.Id;
			}
		}
	}
}
