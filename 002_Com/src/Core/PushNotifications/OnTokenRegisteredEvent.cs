/*
 * Parameterless delegate signalling that a token registration succeeded.
 */
namespace Core.PushNotifications
{
	public delegate void OnTokenRegisteredEvent();
}
