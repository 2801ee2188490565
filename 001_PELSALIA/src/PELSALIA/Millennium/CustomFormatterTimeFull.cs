/*
 * Custom formatter that renders the number with ToTimeString, ignoring the key and the decimal
 * precision.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class CustomFormatterTimeFull : CustomNumberFormatter
    {
        public override string FormatNumber(double number, string localizationKey, int decimalPrecision)
        {
            return number.ToTimeString();
        }
    }
}
