/*
 * Preprocessor for "value_percentage_none" returning the absolute value, rounded through float by
 * Mathf.Abs.
 */
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class ValuePercentageNonePreprocessor : MonoBehaviour, INumberPreProcessor 
    {
        public string LocalizationKey => "value_percentage_none";
        
        public double PreProcessNumber(double number) {
            return Mathf.Abs((float) number);
        }
    }
}
