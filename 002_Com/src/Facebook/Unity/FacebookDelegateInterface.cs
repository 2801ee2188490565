using System.Collections;
using System.Collections.Generic;

namespace Facebook.Unity
{
    // This matches the facebook mobile sdk paradigm
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void InitDelegate();

    /// <summary>
    /// Callbacks are constrained to IResult, so every handler can read Error and Cancelled.
    /// </summary>
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    /// <summary>
    /// A basic result object for calling holding the error and other
    /// common properties.
    /// </summary>
    public interface IResult
    { 
        /// <summary>
        /// Gets the error from the response, if any.
        /// </summary>
        /// <value>The error.</value>
        string Error { get; }

        /// <summary>
        /// Gets the dictionary response that was passed from JS to the
        /// unity code in the mobile sdks
        /// </summary>
        /// <value>The result dictionary.</value>
        IDictionary<string, object> ResultDictionary { get; }

        /// <summary>
        /// Gets the raw result string that was returned before
        /// deserializing.  This is used when passing this information
        /// back to native sdks on the mobile apps.  This can be useful
        /// for debugging as well.
        /// </summary>
        /// <value>The raw result.</value>
        string RawResult { get; }

        /// <summary>
        /// Gets a value indicating whether a user cancelled the dialog.
        /// </summary>
        bool Cancelled { get; }
    }

    /// <summary>
    /// Login result that adds the access token.
    /// </summary>
    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    /// <summary>
    /// App-request result. To lists the recipients of the request.
    /// </summary>
    public interface IAppRequestResult : IResult
    {
        string RequestID { get; }

        IEnumerable<string> To { get; }
    }

    /// <summary>
    /// Result of reading an app link. Extras carries any further key/value data.
    /// </summary>
    public interface IAppLinkResult : IResult
    {
        string Url { get; }

        string TargetUrl { get; }

        string Ref { get; }

        IDictionary<string, object> Extras { get; }
    }

    public interface IGroupCreateResult : IResult
    {
        string GroupId { get; }
    }

    /// <summary>
    /// Graph result, which may hold a list body or a Texture2D.
    /// </summary>
    public interface IGraphResult : IResult
    {
        IList<object> ResultList { get; }

        UnityEngine.Texture2D Texture { get; }
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    /// <summary>
    /// Internal result that carries the id used to match a reply to its pending callback.
    /// </summary>
    internal interface IInternalResult : IResult
    {
        /// <summary>
        /// Gets the callback id.
        /// </summary>
        /// <value>The callback id.</value>
        string CallbackId { get; }
    }

    /// <summary>
    /// Action kinds for open graph requests.
    /// </summary>
    public enum OGActionType
    {
        SEND,
        ASKFOR,
        TURN
    }

    /// <summary>
    /// How the share dialog is presented. AUTOMATIC is the default value of the enum.
    /// </summary>
    public enum ShareDialogMode
    {
        AUTOMATIC,
        NATIVE,
        WEB,
        FEED
    }

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }
}
