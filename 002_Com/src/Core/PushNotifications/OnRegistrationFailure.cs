/*
 * Delegate for a registration failure, carrying its error string.
 */
namespace Core.PushNotifications
{
	public delegate void OnRegistrationFailure(string error);
}
