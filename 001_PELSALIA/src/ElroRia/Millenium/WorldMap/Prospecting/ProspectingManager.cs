/*
 * While the game is in PROSPECTING, keeps one pooled instance of each prefab in PrefabsToSpawn. On
 * any other state it recycles every instance it holds and empties its list. The subscription is
 * added in Start and removed in OnDestroy. Two PROSPECTING events with no other state in between
 * add a second set, and both sets are recycled together.
 */
namespace ElroRia.Millenium.WorldMap.Prospecting
{
    using System.Collections.Generic;
    using UnityEngine;
    using PELSALIA.Millennium;
    using ElroRia.Moonshots.Shared;

    public class ProspectingManager : MonoBehaviour
    {
        public List<GameObject> PrefabsToSpawn = new List<GameObject>();

        private List<GameObject> _instances = new List<GameObject>();

        private void Start()
        {
            EventsManager.AddListener<GameStateChangedEvent>(OnChangeGameStateEvent);
        }

        private void OnDestroy()
        {
            EventsManager.RemoveListener<GameStateChangedEvent>(OnChangeGameStateEvent);
        }

        private void OnChangeGameStateEvent(GameStateChangedEvent eventData)
        {
            if (eventData.ActiveGameState == GameStateEnum.PROSPECTING)
            {
                EnableProspectingMode();
                // Returning here skips the recycle path, so entering prospecting only adds
                // instances.
                return;
            }

            for (int i = 0, iSize = _instances.Count; i < iSize; i++)
            {
                 _instances[i].Recycle();
            }

            // Clearing after recycling keeps already recycled objects from being recycled again on
            // the next state change.
            _instances.Clear();
        }

        private void EnableProspectingMode()
        {
            for (int i = 0, iSize = PrefabsToSpawn.Count; i < iSize; i++)
            {
                _instances.Add(PrefabsToSpawn[i].GetPoolObject());
            }
        }

    }
}
