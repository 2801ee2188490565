/*
 * Event telling CameraMove to lock (true) or return to Idle (false).
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class LockCameraEvent : GameEvent
	{
		public bool LockCamera;

		public LockCameraEvent Set(bool lockCamera)
		{
			LockCamera = lockCamera;

			return this;
		}
	}
}
