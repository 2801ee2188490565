/*
 * Public contract for a push backend. SetAuth takes an app key and secret, tokens or an APID with
 * a GCM registration ID are registered with an alias and tags, and four events report success or
 * failure.
 */
using System.Collections;

namespace Core.PushNotifications
{
    public interface IPushProvider
    {
        event OnTokenRegisteredEvent OnTokenRegistered;
        event OnTokenUnRegisteredEvent OnTokenUnRegistered;

        event OnTokenRegisterFailedEvent OnTokenRegisterFailed;
        event OnTokenUnRegisterFailedEvent OnTokenUnRegisterFailed;

        void SetAuth(string appKey, string appSecret);

        void RegisterDeviceToken(string alias, ArrayList tags, string token);
        void UnregisterDeviceToken(string token);
        void RegisterAPID(string alias, ArrayList tags, string APID, string GCMRegistrationID);
        void UnregisterAPID(string APID, string GCMRegistrationID);
    }
}
