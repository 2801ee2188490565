/*
 * Preprocessor mapping a number x to 1 / (1 - x) for its configured key; for example, 0.2 becomes
 * 1.25 and 0.5 becomes 2.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class FormatMultiplyInverseOneMinusPreprocessor : MonoBehaviour, INumberPreProcessor
    {
        [SerializeField]
        private LocalizationKey _key;
        public string LocalizationKey { get { return _key.Key; } }

        public double PreProcessNumber(double number)
        {
            return 1 / (1 - number);
        }
    }
}
