/*
 * Preprocessor for "value_percentage_minus_one_negative" returning Math.Abs at full double
 * precision, so -0.25 becomes 0.25.
 */
using System;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class ValuePercentageMinusOneNegativePreprocessor : MonoBehaviour, INumberPreProcessor 
    {
        public string LocalizationKey => "value_percentage_minus_one_negative";
        
        public double PreProcessNumber(double number) {
            return Math.Abs(number);
        }
    }
}
