namespace PELSALIA.Millennium
{
    /// <summary>
    /// Interface to format numbers before transformation to string.
    /// </summary>
    public interface INumberPreProcessor
    {
        /// <summary>
        /// Accessor for the localization key, must follow pattern of "master/text/numbering_.{0}.*"
        /// </summary>
        string LocalizationKey { get; }

        /// <summary>
        /// Func that receives a number to be processed before its transformation to string
        /// </summary>
        /// <param name="number">number to be processed before transform.</param>
        /// <returns>Processed number</returns>
        double PreProcessNumber(double number);
    }
}
