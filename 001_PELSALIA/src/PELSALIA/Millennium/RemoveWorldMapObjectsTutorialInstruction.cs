/*
 * Removes configured objects from the world map and ends. Each serialized entry is converted, and
 * the results go to WorldMapSystem.UpdateObjects with an empty list of added or updated objects.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using UnityEngine;
using WorldMapSystem = ElroRia.Millenium.WorldMap.WorldMapSystem;


namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/RemoveWorldMapObjects")]
    public class RemoveWorldMapObjectsTutorialInstruction : TutorialInstruction
    {
        [SerializeField]
        private List<SerializableRemovedWorldMapObject> _removedWorldMapObjects = new List<SerializableRemovedWorldMapObject>();

        public override void Begin()
        {
            var worldMapSystem = Systems.Get<WorldMapSystem>();
            var removedObjects = _removedWorldMapObjects.ConvertAll(removedWorldMapPosition => removedWorldMapPosition.ToRemovedWorldMapObject());
            worldMapSystem.UpdateObjects(new List<WorldMapObject>(), removedObjects);
            End();
        }
    }
}
