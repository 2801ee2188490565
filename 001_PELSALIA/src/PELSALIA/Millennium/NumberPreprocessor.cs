/*
 * Registry of the number preprocessors on this object and its children, keyed by localization key.
 * MillenniumLocalizationSystem applies it before key swaps and division.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class NumberPreprocessor : MonoBehaviour
    {
        private Dictionary<string, INumberPreProcessor> _numberPreProcessors = new Dictionary<string, INumberPreProcessor>();

        /*-------------------------------------------------------------------------*/
        private void Awake()
        {
            var numberPreProcessors = GetComponentsInChildren<INumberPreProcessor>();
            for (int i = 0; i < numberPreProcessors.Length; i++)
            {
                // Only one preprocessor per key is possible: a repeated or null key makes Add
                // throw.
                _numberPreProcessors.Add(numberPreProcessors[i].LocalizationKey, numberPreProcessors[i]);
            }
        }

        /*-------------------------------------------------------------------------*/
        public double PreProcessNumber(double number, string localizationKey)
        {
            // A null or unregistered key leaves the number unchanged.
            if(localizationKey != null && _numberPreProcessors.ContainsKey(localizationKey))
            {
                return _numberPreProcessors[localizationKey].PreProcessNumber(number);
            }
            
            return number;
        }
    }
}
