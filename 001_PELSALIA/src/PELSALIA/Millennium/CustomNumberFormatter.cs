/*
 * Base component for custom formatters. CustomNumberFormatters registers each one under
 * LocalizationKey, the serialized key's Key string, and calls its FormatNumber.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public abstract class CustomNumberFormatter : MonoBehaviour, ICustomNumberFormatter
    {
        [SerializeField]
        private LocalizationKey _localizationKey;
        public virtual string LocalizationKey { get { return _localizationKey.Key; } }
       
        public abstract string FormatNumber(double number, string localizationKey, int decimalPrecision);
    }
}
