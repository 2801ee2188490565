/*
 * Preprocessor for "value_quantity_negative" returning the absolute value through float, so
 * integers beyond 16,777,216 may lose precision.
 */
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class ValueQuantityNegativePreprocessor : MonoBehaviour, INumberPreProcessor 
    {
        public string LocalizationKey => "value_quantity_negative";
        
        public double PreProcessNumber(double number) {
            return Mathf.Abs((float) number);
        }
    }
}
