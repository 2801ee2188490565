/*
 * Inspector property attribute holding a regular-expression pattern and a help message, both set
 * at construction.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class RegexAttribute : PropertyAttribute
    {
        public readonly string pattern;
        public readonly string helpMessage;

        public RegexAttribute(string pattern, string helpMessage)
        {
            this.pattern = pattern;
            this.helpMessage = helpMessage;
        }
    }
}
