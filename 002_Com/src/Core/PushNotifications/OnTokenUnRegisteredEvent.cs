/*
 * Parameterless delegate signalling that a token unregistration succeeded.
 */
namespace Core.PushNotifications
{
	public delegate void OnTokenUnRegisteredEvent();
}
