/*
 * Asset-menu ScriptableObject holding a 16-step on/off grid; by default only the first step is on.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    [CreateAssetMenu(fileName = "New Pattern", menuName = "ScriptableObjects/Pattern")]
    public class Pattern : ScriptableObject
    {
        public bool[] beats = new bool[16] { true, false, false, false,
            false, false, false, false,
            false, false, false, false,
            false, false, false, false,};
    }
}
