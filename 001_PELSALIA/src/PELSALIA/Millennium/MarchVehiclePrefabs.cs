using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class MarchVehiclePrefab
    {
        public GameObject VehiclePrefab;

        // Explosion when the vehicle loses health
        public GameObject Explosion;

        // In battle whether this vehicle moves towards target or not
        public bool Attack;
    }

    [System.Serializable]
    public class MarchVehiclePrefabKeyValuePair : SerializedKeyValuePair<MarchType, MarchVehiclePrefab>
    {
    }

#if UNITY_EDITOR
    [CreateAssetMenu(menuName = "Millennium/March/Vehicle Prefabs", order = 55)]
#endif
    [System.Serializable]
    public class MarchVehiclePrefabs :
        SerializedDictionaryScriptableObject<MarchVehiclePrefabKeyValuePair,
            MarchType, MarchVehiclePrefab>
    {
    }
}
