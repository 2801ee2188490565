namespace PELSALIA.Millennium
{
    /// <summary>
    /// Interface to formatter a double value after everything else is done
    /// </summary>
    public interface ICustomNumberFormatter
    {
        /// <summary>
        /// Accessor for the localization key, must follow pattern of "master/text/numbering_.{0}.*"
        /// </summary>
        string LocalizationKey { get; }

        /// <summary>
        /// Func that receives a number to be formatted to its right encoding <see cref="NumberingUtil.FormatNumber(double,string,int)"/>
        /// </summary>
        /// <param name="number">number to be formatted</param>
        /// <param name="localizationKey">Key for that type of formatting, types are standarded for a Wod</param>
        /// <param name="decimalPrecision">how many decimals to output</param>
        /// <returns>Number to be outputed</returns>
        string FormatNumber(double number, string localizationKey, int decimalPrecision);
    }
}
