/*
 * Preprocessor for "value_divided_percentage_positive" returning the absolute value, computed in
 * float precision and widened back to double.
 */
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class ValueDividePercentagePositivePreprocessor : MonoBehaviour, INumberPreProcessor 
    {
        public string LocalizationKey => "value_divided_percentage_positive";
        
        public double PreProcessNumber(double number) {
            return Mathf.Abs((float) number);
        }
    }
}
