/*
 * Registry of the custom number formatters on this object and its children, keyed by localization
 * key. MillenniumLocalizationSystem asks it before falling back to its standard formatting.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class CustomNumberFormatters : MonoBehaviour
    {
        private Dictionary<string, ICustomNumberFormatter> _customNumberFormatters = new Dictionary<string, ICustomNumberFormatter>();

        /*-------------------------------------------------------------------------*/
        private void Awake()
        {
            var customNumberFormatters = GetComponentsInChildren<ICustomNumberFormatter>();
            for (int i = 0; i < customNumberFormatters.Length; i++)
            {
                // Dictionary.Add throws on a repeated or null key, so each formatter needs its own
                // key.
                _customNumberFormatters.Add(customNumberFormatters[i].LocalizationKey, customNumberFormatters[i]);
            }
        }

        /*-------------------------------------------------------------------------*/
        public string FormatNumber(double number, string localizationKey, int decimalPrecision)
        {
            // Returns null when no formatter owns the key, which lets the caller fall back to
            // standard formatting.
            if(localizationKey != null && _customNumberFormatters.ContainsKey(localizationKey))
            {
                return _customNumberFormatters[localizationKey].FormatNumber(number, localizationKey, decimalPrecision);
            }

            return null;
        }
    }
}
