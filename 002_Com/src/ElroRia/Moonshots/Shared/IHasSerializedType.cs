/*
 * Returns the System.Type to use when serializing the implementer.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    public interface IHasSerializedType
    {
        Type GetSerializedType();
    }
}
