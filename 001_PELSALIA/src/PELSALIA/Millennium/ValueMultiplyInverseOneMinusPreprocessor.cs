/*
 * Preprocessor for "value_multiply_inverse_one_minus" returning 1/(1 − number); 0.2 gives 1.25,
 * and 1 gives infinity under double division.
 */
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class ValueMultiplyInverseOneMinusPreprocessor : MonoBehaviour, INumberPreProcessor 
    {
        public string LocalizationKey => "value_multiply_inverse_one_minus";
        
        public double PreProcessNumber(double number) {
            return 1 / (1 - number);
        }
    }
}
