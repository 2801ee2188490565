/*
 * Drives resource production once a second. UpdateResources stops any running loop, clears the
 * produced map and starts a coroutine over the given models. On each tick the coroutine adds, for
 * every model whose production is active, one 3600th of its Production, and raises
 * ResourcesProduced with that map when the map is not empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Millennium.Stats.Resources
{
    public sealed class ResourceProduceHandler : MonoBehaviour
    {
        private Coroutine _production;
        private List<ResourceModel> _resources = new List<ResourceModel>();
        private Dictionary<ResourceModel, double> _produced =  new Dictionary<ResourceModel, double>();
        public event Action<Dictionary<ResourceModel, double>> ResourcesProduced;
        
        private bool _isRunning = false;

        public void UpdateResources(List<ResourceModel> resources)
        {
            if (_production != null)
            {
                _isRunning = false; 
                StopCoroutine(_production);
                _production = null;
            }
            _produced.Clear();
            if (!ReferenceEquals(_resources, resources))
            {
                _resources.Clear();
            }
            // The list is held by reference, so changes the caller makes to it show up on the next
            // tick.
            _resources = resources;
            _production = StartCoroutine(HandleProduction());
        }
        
        private System.Collections.IEnumerator HandleProduction()
        {
            _isRunning = true;
            while(_isRunning)
            {
                _produced.Clear();
                for (int i = 0; i < _resources.Count; i++)
                {
                    if (_isRunning && _resources[i].IsProductionActive)
                    {
                        // For example, Production 7200 yields 2 per tick; with the one-second
                        // wait, Production works as an amount per hour.
                        _produced.Add(_resources[i], _resources[i].Production * (1f / 3600));
                    }
                }
                if (_isRunning && _produced.Count > 0 && ResourcesProduced != null)
                {
                    // Subscribers get the shared _produced dictionary. It is cleared at the start
                    // of the next tick, so they must copy anything they keep.
                    ResourcesProduced(_produced);
                }

                yield return new WaitForSeconds(1.0f);
            }
        }
    }
}
