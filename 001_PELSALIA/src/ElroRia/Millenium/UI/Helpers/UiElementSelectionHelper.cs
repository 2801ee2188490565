/*
 * Holds an inspector-serialized list of GameObject names and defines no behaviour.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Millenium.UI.Helpers
{
    public class UiElementSelectionHelper : MonoBehaviour
    {
        [SerializeField]
        private List<string> _ignoreGameObjectWithName;
    }
}
