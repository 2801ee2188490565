/*
 * Game event that asks for the camera to be locked or unlocked. Set returns this instance.
 */
using ElroRia.Moonshots.Shared;

public class LockCameraEvent : GameEvent {
	public bool LockCamera;

	public LockCameraEvent Set(bool lockCamera) {
		LockCamera = lockCamera;
		return this;
	}
}
