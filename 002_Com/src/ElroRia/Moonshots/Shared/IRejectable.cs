/*
 * Anything that can be rejected with an Exception.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    public interface IRejectable
    {
        void Reject(Exception ex);
    }
}
