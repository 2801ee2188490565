/*
 * A ScriptableObject asset that holds two WodIdAsset references, assigned through serialization
 * and exposed through read-only getters.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	public class NotificationsHolder : ScriptableObject
	{
		[SerializeField]
		private WodIdAsset 	_hospitalRevivalComplete;
		public WodIdAsset 		HospitalRevivalComplete
		{
			get { return _hospitalRevivalComplete; }
		}

		[SerializeField]
		private WodIdAsset 	_hospitalRevivalCancelled;
		public WodIdAsset 		HospitalRevivalCancelled
		{
			get { return _hospitalRevivalCancelled; }
		}
	}
}
