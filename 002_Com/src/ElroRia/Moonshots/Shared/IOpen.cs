/*
 * Open takes a start-hide Action and a close callback receiving an IOpen.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    public interface IOpen
    {
        void Open(Action onStartHide, Action<IOpen> onClose);
    }
}
