/*
 * Internal mobile extensions to the Facebook Unity interfaces, adding a share dialog mode, app
 * invites and deferred app link fetching. Matching callback handlers receive a string message for
 * each. An Android interface wraps calls to static Java methods.
 */
using System;

namespace Facebook.Unity.Mobile {
    interface IMobileFacebook : IFacebook
    {
        ShareDialogMode ShareDialogMode { get; set; }

        void AppInvite(
            Uri appLinkUrl,
            Uri previewImageUrl,
            FacebookDelegate<IAppInviteResult> callback);

        void FetchDeferredAppLink(FacebookDelegate<IAppLinkResult> callback);
    }

    interface IMobileFacebookCallbackHandler : IFacebookCallbackHandler
    {
        void OnAppInviteComplete(string message);

        void OnFetchDeferredAppLinkComplete(string message);
    }
}

namespace Facebook.Unity.Mobile.Android {

    interface IAndroidJavaClass
    {
        /// <summary>
        /// The generic overload takes only a method name and returns T; the void overload takes
        /// params arguments.
        /// </summary>
        T CallStatic<T>(string methodName);

        void CallStatic(string methodName, params object[] args);
    }
}
