/*
 * Delegate for an unregistration failure, carrying its error string.
 */
namespace Core.PushNotifications
{
    public delegate void OnUnRegistrationFailure(string error);
}
