namespace PELSALIA.Millennium.Hud
{
    /// <summary>
    /// enum to diferenciate a defition type usable by the list
    /// </summary>
    public enum EmptyQueueDefinitionType
    {
        /// <summary>
        /// definition for a premium timed queue
        /// </summary>
        PremiumQueueTimed,

        /// <summary>
        /// definition for a premium locked queue
        /// </summary>
        PremiumQueueLocked,

        /// <summary>
        /// definition for idle queues
        /// </summary>
        IdleQueue
    }
}
