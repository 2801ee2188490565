/*
 * Marks guidance items as a serializable ItemWod type with nothing of its own.
 */
using System;
using ElroRia.Millenium.Balancing.Metadata;

namespace PELSALIA.Millennium.MetaData
{
    [Serializable]
    public class GuidanceWod : ItemWod
    {
    }
}
