namespace PELSALIA.Millennium.Network
{
    /// <summary>
    /// Enum to indicate if a list coming from server is complete or only partial data
    /// </summary>
    public enum ServerListCompleteState
    {
        /// <summary>
        /// The list is complete from server, can use the information as total
        /// </summary>
        ListIsComplete,
        /// <summary>
        /// The list is partial from server, must use an additional interact to get more data
        /// </summary>
        ListIsPartial
    }
}
