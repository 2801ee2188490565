namespace PELSALIA.Millennium
{
    /// <summary>
    /// Interface for a class that provides its own instance of <see cref="NotificationsHolder"/> for storing information used
    /// for the UI notifications, which isn't meant to be shared with other class instances.
    /// </summary>
    /// <remarks>
    /// Interface mostly used on widget parameters where we want to keep references only to minimal data without keeping
    /// references to entire objects for no apparent reason.
    /// </remarks>
    public interface INotificationsHolder
    {
        /// <summary>
        /// The class instance of <see cref="NotificationsHolder"/> that is being provided by a class that has
        /// a reference for this interface.
        /// </summary>
        NotificationsHolder Notifications { get; }
    }
}
