/*
 * Property attribute that records one Type, given at construction, in its read-only Interface
 * field.
 */
using System;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class SerializedInterfaceAttribute : PropertyAttribute
    {
        public readonly Type Interface;

        public SerializedInterfaceAttribute(Type @interface)
        {
            this.Interface = @interface;
        }
    }
}
