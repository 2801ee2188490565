/*
 * Asset holding the three row background colours that ListEntry picks from: even, odd and
 * selected.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    [CreateAssetMenu(menuName = "ScriptableObjects/EntryAlternateBackgroundConfig")]
    public class EntryAlternateBackgroundConfig : ScriptableObject
    {
        public ColorReference Even;
        public ColorReference Odd;
        public ColorReference Selected;
    }
}
