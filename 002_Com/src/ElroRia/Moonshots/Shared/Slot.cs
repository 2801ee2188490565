using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// A named place in a ModularLayout where slot contents are spawned; its id is the object's
    /// name.
    /// </summary>
    public class Slot : MonoBehaviour
    {
        public string Id { get { return name; } }
    }
}
