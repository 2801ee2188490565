namespace PELSALIA.Millennium
{
    /// <summary>
    /// Enum for UrlLinks
    /// </summary>
    public enum UrlLinkType
    {
        /// <summary>
        /// Link for privacy policy
        /// </summary>
        Privacy,

        /// <summary>
        /// Link for terms and conditions
        /// </summary>
        TermsAndCondition
    }
}
