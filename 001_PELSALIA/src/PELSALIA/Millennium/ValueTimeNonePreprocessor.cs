/*
 * Preprocessor whose key comes from the serialized _timeKey, set per instance, and which returns
 * the absolute value through float.
 */
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class ValueTimeNonePreprocessor : MonoBehaviour, INumberPreProcessor 
    {
        [SerializeField]
        private string _timeKey = default!;

        public string LocalizationKey => _timeKey;

        public double PreProcessNumber(double number) {
            return Mathf.Abs((float) number);
        }
    }
}
