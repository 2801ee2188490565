/*
 * Turns numbers into localized text through a fixed pipeline. A "_sign" marker in the key is
 * resolved from the number's sign, and a "_truncate" marker forces zero decimals. A child
 * CustomNumberFormatters may then take over; if not, a child NumberPreprocessor adjusts the value,
 * NumberFormatConfig may swap the key by magnitude and divide the value, and the result is
 * inserted into the key's text. It also picks the startup language and filters the supported
 * languages. The config asset loads only after the base dependencies resolve, and every formatting
 * method reads it, so none may run before that load completes.
 */
using System;
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Moonshots.CoreTracking;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Localization
{
    public class MillenniumLocalizationSystem : LocalizationSystem
    {
        /// <summary>
        /// Placeholder in a key, replaced by FORMAT_POSITIVE for numbers &gt;= 0 (zero included)
        /// and by FORMAT_NEGATIVE otherwise.
        /// </summary>
        private const string FORMAT_SIGN = "_sign";
        private const string FORMAT_POSITIVE = "_positive";
        private const string FORMAT_NEGATIVE = "_negative";
        private const string FORMAT_TRUNCATE = "_truncate";

        [SerializeField]
        private AssetReference _numberFormatConfigReference = null;

        [SerializeField]
        private AssetReference[] _disabledLanguages = null;

        [SerializeField]
        private LocalizationKey _unknownKey = null;

        /// <summary>
        /// Null until LoadFormatNumberConfig's load completes.
        /// </summary>
        private NumberFormatConfig m_numberFormatConfig = null;
        private NumberPreprocessor m_numberPreprocessor = null;
        private CustomNumberFormatters m_customNumberFormatters = null;
        
        /*-------------------------------------------------------------------------*/
        public override void AwakeSystem()
        {
            // GetComponentInChildren also searches this object itself and returns the first match
            // it finds.
            m_numberPreprocessor = GetComponentInChildren<NumberPreprocessor>();
            m_customNumberFormatters = GetComponentInChildren<CustomNumberFormatters>();
            base.AwakeSystem();
        }

        /*-------------------------------------------------------------------------*/
        public string GetOppositeFormatLocalizationKey(string formatLocKey)
        {
            // Scans the configured pairs in order and returns the other member of the first pair
            // holding the key on either side. With a pair (A, B), A yields B and B yields A; a key
            // in no pair comes back unchanged.
            string oppositeFormatLocKey = formatLocKey;
            for (int i = 0; i < m_numberFormatConfig.OppositeFormatLocalizationKeys.Count; i++)
            {
                var oppositeFormatLocKeyConfig = m_numberFormatConfig.OppositeFormatLocalizationKeys[i];
                if(oppositeFormatLocKeyConfig.FirstLocalizationKey.Equals(formatLocKey))
                {
                    oppositeFormatLocKey = oppositeFormatLocKeyConfig.SecondLocalizationKey;
                    break;
                }

                if (oppositeFormatLocKeyConfig.SecondLocalizationKey.Equals(formatLocKey))
                {
                    oppositeFormatLocKey = oppositeFormatLocKeyConfig.FirstLocalizationKey;
                    break;
                }
            }

            return oppositeFormatLocKey;
        }
        
        /*-------------------------------------------------------------------------*/
        protected override IPromise InitializeDependencies()
        {
            // Chains the config load after the base dependencies, so the returned promise resolves
            // only once m_numberFormatConfig is set.
            return base.InitializeDependencies().Then(LoadFormatNumberConfig);
        }

        /*-------------------------------------------------------------------------*/
        protected override void LoadCurrentLanguage()
        {
            // A saved language wins. The device language is tried only when nothing was loaded,
            // and if it is unsupported m_currentLanguage keeps its prior value before the base
            // class applies it.
            if (!Save.Load("LocalizationSystemSaveData", ref m_currentLanguage))
            {
                var systemLanguage = GetSupportedLanguage(TrackingInfoHelper.SystemLanguage());
                if(!string.IsNullOrEmpty(systemLanguage))
                {
                    m_currentLanguage = systemLanguage;
                }
            }
            base.LoadCurrentLanguage();
        }

        /*-------------------------------------------------------------------------*/
        private IPromise LoadFormatNumberConfig()
        {
            return
                BundlesSystem.LoadAssetAsync<NumberFormatConfig>(_numberFormatConfigReference).Then(result =>
                {
                    m_numberFormatConfig = result;
                });
        }

        /*-------------------------------------------------------------------------*/
        public string GetSupportedLanguage(string language)
        {
            var supportedLanguages = GetSupportedLanguages();

            // Returns the first supported language whose name contains the argument as a
            // substring, so an empty argument matches the first entry. No match gives
            // string.Empty, which LoadCurrentLanguage treats as unsupported.
            for(int i = 0; i < supportedLanguages.Length; i++)
            {
                if(supportedLanguages[i].Contains(language))
                {
                    return supportedLanguages[i];
                }
            }

            return string.Empty;
        }

        /*-------------------------------------------------------------------------*/
        public override string[] GetSupportedLanguages()
        {
            var list = base.GetSupportedLanguages().ToList();

            // List.Remove drops only the first equal entry, and disabled names absent from the
            // base list are ignored.
            for (int i = 0; i < _disabledLanguages.Length; i++)
            {
                list.Remove(_disabledLanguages[i].AssetName);
            }

            return list.ToArray();
        }

        /*-------------------------------------------------------------------------*/
        public string FormattedNumber(double number, string localizationKey)
        {
            // "_sign" is resolved first so the precision lookup and every later step see the final
            // positive or negative key.
            AddLocalizationKeySign(ref localizationKey, number);

            var decimalPrecision = 0;
            // A "_truncate" key keeps precision 0. Otherwise every DecimalPrecisions entry is
            // checked without breaking, so the last entry matching the stripped key wins; a key
            // with no entry also gets 0.
            if (!ParseLocalizationKeyTruncate(ref localizationKey))
            {
                for (int i = 0; i < m_numberFormatConfig.DecimalPrecisions.Count; i++)
                {
                    if (m_numberFormatConfig.DecimalPrecisions[i].LocalizationKey == localizationKey)
                    {
                        decimalPrecision = m_numberFormatConfig.DecimalPrecisions[i].Precision;
                    }
                }
            }

            return FormattedNumber(number, localizationKey, decimalPrecision);
        }

        /*-------------------------------------------------------------------------*/
        private string FormattedNumber(double number, string localizationKey, int decimalPrecision)
        {
            // Checked before any custom formatter or preprocessor, so neither ever receives NaN or
            // infinity.
            if (double.IsNaN(number) || double.IsInfinity(number))
            {
                return _unknownKey.Text();
            }

            // A non-null result from the formatter registered for this key is returned as is,
            // skipping preprocessing, key swaps, division and the format text.
            var customFormattedNumber = m_customNumberFormatters.FormatNumber(number, localizationKey, decimalPrecision);
            if (customFormattedNumber != null)
            {
                return customFormattedNumber;
            }
            
            number = GetPreProcessedNumber(number, localizationKey);

            // With no key there is no format text, so the preprocessed value is formatted with the
            // given precision alone.
            if (string.IsNullOrEmpty(localizationKey))
            {
                return Number(number, decimalPrecision);
            }
            
            // Example: a swap rule from K whose range 60 to 3600 points to K2, plus a divider of
            // 60 for K2, turns 90 into key K2 with value 1.5, which K2's text then wraps.
            var numberFormatLocalizationKey = GetNumberFormatLocalizationKey(number, localizationKey);
            var processedNumber = GetProcessedNumber(number, numberFormatLocalizationKey);

            var formatText = Text(numberFormatLocalizationKey);

            // Condensing is decided by the key before the range swap, while the format text comes
            // from the swapped key; the number lands in formatText's {0} placeholder.
            customFormattedNumber = NumberShouldBeCondensed(localizationKey) ? processedNumber.ToQuantityString() : Number(processedNumber, decimalPrecision);
            
            return string.Format(formatText, customFormattedNumber);
        }

        /*-------------------------------------------------------------------------*/
        public double GetProcessedNumber(double number, string localizationKey, int decimalPrecision)
        {
            // Repeats FormattedNumber's key and value steps without custom formatters or text, for
            // callers that need the number itself. The truncate marker is stripped only so the key
            // matches the config.
            AddLocalizationKeySign (ref localizationKey, number);
            ParseLocalizationKeyTruncate(ref localizationKey);

            number = GetPreProcessedNumber(number, localizationKey);

            if (string.IsNullOrEmpty(localizationKey))
            {
                return number;
            }

            var numberFormatLocalizationKey = GetNumberFormatLocalizationKey(number, localizationKey);
            var processedNumber = GetProcessedNumber(number, numberFormatLocalizationKey);

            return processedNumber;
        }

        /*-------------------------------------------------------------------------*/
        public double GetPreProcessedNumber(double number, string localizationKey)
        {
            AddLocalizationKeySign (ref localizationKey, number);

            return m_numberPreprocessor.PreProcessNumber(number, localizationKey);
        }

        /*-------------------------------------------------------------------------*/
        private double GetProcessedNumber(double number, string localizationKey)
        {
            // The first divider whose key equals the swapped key divides the value; with no such
            // divider the value passes through unchanged.
            for (int i = 0; i < m_numberFormatConfig.Dividers.Count; i++)
            {
                var setup = m_numberFormatConfig.Dividers[i];

                if (setup.LocalizationKey == localizationKey)
                {
                    return number / setup.Divisor;
                }
            }
            
            return number;
        }

        /*-------------------------------------------------------------------------*/
        private string GetNumberFormatLocalizationKey(double number, string localizationKey)
        {
            // Ranges are compared against the magnitude, so -90 and 90 pick the same key.
            // Mathf.Abs works on float, so the value is narrowed to float precision first.
            number = Mathf.Abs((float)number);
            
            // Rules are scanned in list order, and the first range containing the value wins, even
            // across several rules with the same source key. If no range matches, the key is kept.
            for (int i = 0; i < m_numberFormatConfig.LocalizationKeyRangeSwaps.Count; i++)
            {
                var rule = m_numberFormatConfig.LocalizationKeyRangeSwaps[i];

                if (rule.SwapLocalizationKeyFrom == localizationKey)
                {
                    for (int j = 0; j < rule.TimeOverrides.Count; j++)
                    {
                        var timeRange = rule.TimeOverrides[j];

                        if (number.Between(timeRange.Start, timeRange.End))
                        {
                            return timeRange.SwapLocalizationKeyTo;
                        }
                    }
                }
            }

            return localizationKey;
        }

        /*-------------------------------------------------------------------------*/
        private void AddLocalizationKeySign(ref string localizationKey, double number)
        {
            if(localizationKey != null)
            {
                localizationKey = localizationKey.Replace(FORMAT_SIGN, number >= 0 ? FORMAT_POSITIVE : FORMAT_NEGATIVE);
            }
        }

        /*-------------------------------------------------------------------------*/
        private bool ParseLocalizationKeyTruncate(ref string localizationKey)
        {
            if (localizationKey != null && localizationKey.Contains(FORMAT_TRUNCATE))
            {
                localizationKey = localizationKey.Replace(FORMAT_TRUNCATE, string.Empty);
                return true;
            }
            return false;
        }

        private bool NumberShouldBeCondensed(string localizationKeyName)
        {
            return m_numberFormatConfig.CondensedNumberFormatLocalizationKeys
                .Find(localizationKey => localizationKey.Key == localizationKeyName) != null;
        }
    }
}
