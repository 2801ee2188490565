/*
 * Preprocessor for "value_percentage_negative" returning the absolute value, rounded through float
 * by Mathf.Abs.
 */
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class ValuePercentageNegativePreprocessor : MonoBehaviour, INumberPreProcessor 
    {
        public string LocalizationKey => "value_percentage_negative";
        
        public double PreProcessNumber(double number) {
            return Mathf.Abs((float) number);
        }
    }
}
