/*
 * Exposes a FormatException list and a Format method taking a section string.
 */
using System.Collections.Generic;

namespace ElroRia.Millennium.Stats
{
    public interface IHasFormatExceptions
    {
        List<FormatException> FormatExceptions { get; }
        string Format(string section);
    }
}
