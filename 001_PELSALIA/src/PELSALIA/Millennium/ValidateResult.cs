namespace PELSALIA.Millennium
{
    /// <summary>
    /// enum for validation results
    /// </summary>
    public enum ValidateResult
    {
        /// <summary>
        /// validation has complited successfully
        /// </summary>
        Success,

        /// <summary>
        /// validation has failed
        /// </summary>
        Fail,

        /// <summary>
        /// validation is incomplete
        /// </summary>
        Incomplete
    }
}
