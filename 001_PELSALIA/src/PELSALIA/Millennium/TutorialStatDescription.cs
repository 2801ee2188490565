/*
 * Asset listing stat entries, each pairing a stat identifier asset with an amount stored as a
 * double.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialStatDescription")]
	public class TutorialStatDescription : ScriptableObject
	{
		public List<StatQuantity> StatQuantities;
		
		[System.Serializable]
		public class StatQuantity
		{
			public WodIdAsset StatWodId;
			public double StatAmount;
		}
	}
}
