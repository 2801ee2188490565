/*
 * Preprocessor that replaces the number with its absolute value for its configured key, so -12.5
 * becomes 12.5.
 */
using System;
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class FormatAbsPreprocessor : MonoBehaviour, INumberPreProcessor
    {
        [SerializeField]
        private LocalizationKey _key;
        public string LocalizationKey { get { return _key.Key; } }

        public double PreProcessNumber(double number)
        {
            return Math.Abs(number);
        }
    }
}
