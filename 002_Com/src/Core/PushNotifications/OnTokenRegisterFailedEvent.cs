/*
 * Delegate for a failed token registration, carrying an error string.
 */
namespace Core.PushNotifications
{
	public delegate void OnTokenRegisterFailedEvent (string error);
}
