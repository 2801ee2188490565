/*
 * Delegate for a failed token unregistration, carrying an error string.
 */
namespace Core.PushNotifications
{
	public delegate void OnTokenUnRegisterFailedEvent(string error);
}
