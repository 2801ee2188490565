namespace ElroRia.Moonshots.CoreTracking
{
	using UnityEngine;

	/// <summary>
	/// Product facts that monitoring reports.
	/// </summary>
	public static class ProductValueHelper
	{
		public static string DeviceModel
		{
			get { return SystemInfo.deviceModel; }
		}
	}
}
