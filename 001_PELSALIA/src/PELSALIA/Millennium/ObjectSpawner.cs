/*
 * On Start, instantiates every prefab in _prefabs at the scene root and gives each copy the
 * prefab's name, without Unity's "(Clone)" suffix.
 */
using UnityEngine;

namespace PELSALIA.Millennium {
    
    public class ObjectSpawner : MonoBehaviour {

        [SerializeField]
        private GameObject[] _prefabs;

        private void Start() {
            for (int i = 0; i < _prefabs.Length; i++) {
                GameObject prefab = _prefabs[i];
                GameObject newGameObject = GameObject.Instantiate(prefab);
                newGameObject.name = prefab.name;
            }
        }
    }

}
