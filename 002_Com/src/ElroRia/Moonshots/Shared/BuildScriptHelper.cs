/*
 * Component that only holds a serialized list of Unity objects, Receivers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class BuildScriptHelper : MonoBehaviour
    {
        public List<Object> Receivers;
    }
}
