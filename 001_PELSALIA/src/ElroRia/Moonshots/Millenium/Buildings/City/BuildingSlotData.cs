using UnityEngine;

namespace ElroRia.Moonshots.Millenium.Buildings.City
{
    /// <summary>
    /// Marks a building slot placeholder of the city scene with the slot view prefab spawned on it.
    /// </summary>
    public class BuildingSlotData : MonoBehaviour
    {
        public GameObject Prefab;
    }
}
