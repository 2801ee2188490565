/*
 * Asset holding a list of reward quantities, each an asset id paired with a long amount.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/SerializableObjects/OneTimeRewards")]
    public class SerializableOneTimeRewards : ScriptableObject
    {
        public List<SerializableQuantity> Rewards;
    }
}
