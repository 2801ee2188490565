namespace PELSALIA.Millennium
{
    /// <summary>
    /// Indicates the progress status of the Rate Us dialog prompt.
    /// </summary>
    public enum RateUsTrackingStep
    {
        /// <summary>
        /// Indicates Millennium is opening the Rate Us dialog prompt.
        /// </summary>
        RatingDialogOpened,

        /// <summary>
        /// Indicates Millennium has closed the Rate Us dialog prompt.
        /// </summary>
        RatingDialogClosed,

        /// <summary>
        /// Indicates Millennium has prompted the Rate Us dialog to the player.
        /// </summary>
        RatingConfirmed
    }
}
