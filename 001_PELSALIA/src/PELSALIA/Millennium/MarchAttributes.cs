/*
 * Defines six boolean march flags that are serialized from private fields and exposed only through
 * read-only properties. The key-value pair and dictionary types pair each MarchType with one flag
 * set, so a march type can be mapped to its flags through Unity serialization rather than code.
 * The empty subclasses give the generic bases concrete serializable types.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {
    [Serializable]
    public class MarchAttributes {
        [SerializeField]
        bool _aggressive;
        [SerializeField]
        bool _rally;
        [SerializeField]
        bool _delivery;
        [SerializeField]
        bool _reinforcement;
        [SerializeField]
        bool _scout;
        [SerializeField]
        bool _attack;

        public bool Aggressive { get { return _aggressive; } }
        public bool Rally { get { return _rally; } }
        public bool Delivery { get { return _delivery; } }
        public bool Reinforcement { get { return _reinforcement; } }
        public bool Scout { get { return _scout; } }
        public bool Attack { get { return _attack; } }
    }

    [Serializable]
    public class MarchAttributesKeyValuePair : SerializedKeyValuePair<MarchType, MarchAttributes>
    {
    }

    [Serializable]
    public class MarchAttributesDictionary : SerializedDictionaryScriptableObject<MarchAttributesKeyValuePair, MarchType, MarchAttributes>
    {
    }
}
