/*
 * Declares add and remove pairs for parameterless callbacks in the update, fixed update and late
 * update phases. Adds accept an optional Unity object context, while removal identifies the
 * callback by the delegate alone.
 */
using System;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public interface IUpdateActions
    {
        void AddUpdate(Action action, UnityEngine.Object context = null);
        void RemoveUpdate(Action action);
        void AddFixedUpdate(Action action, UnityEngine.Object context = null);
        void RemoveFixedUpdate(Action action);
        void AddLateUpdate(Action action, UnityEngine.Object context = null);
        void RemoveLateUpdate(Action action);
    }
}
