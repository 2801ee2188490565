/*
 * Preprocessor for "value_percentage_positive" returning the absolute value, rounded through float
 * by Mathf.Abs.
 */
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class ValuePercentagePositivePreprocessor : MonoBehaviour, INumberPreProcessor 
    {
        public string LocalizationKey => "value_percentage_positive";
        
        public double PreProcessNumber(double number) {
            return Mathf.Abs((float) number);
        }
    }
}
