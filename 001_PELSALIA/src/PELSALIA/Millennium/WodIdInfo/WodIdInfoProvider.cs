/*
 * Registry that finds the handler for an item id. AwakeSystem collects every IItemWodHandler
 * component on the same object, keyed by ItemType, so it must run before GetHandler; a second
 * handler with the same ItemType makes Dictionary.Add throw. GetHandler reads the item's type from
 * AllWodsMetadata and falls back to the ItemWod handler when the id is unknown or its type has no
 * handler. It returns null only if that default is missing too.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.WodIdInfo
{
    public sealed class WodIdInfoProvider : MonoBehaviour, ISystem, IWodIdInfoProvider
    {
        [SerializeField, NotNull] private AllWodsMetadata _allWodData;
        public readonly Dictionary<string, IItemWodHandler> WodIdHandlers = new Dictionary<string, IItemWodHandler>();

        public readonly string DefaultItemType = typeof(ItemWod).ToString();

        public void AwakeSystem()
        {
            var handlers = GetComponents<IItemWodHandler>();
            for (int i = 0; i < handlers.Length; ++i)
            {
                WodIdHandlers.Add(handlers[i].ItemType, handlers[i]);
            }
        }

        public void PostAwakeSystem()
        {
        }

        public IItemWodHandler GetHandler(int itemWodId)
        {
            IItemWodHandler buttonHandler = null;

            _allWodData.AllWodsDictionary.TryGetValue(itemWodId, out IItemWod itemWod);
            if (itemWod != null)
            {
                WodIdHandlers.TryGetValue(itemWod.ItemType, out buttonHandler);
            }

            if (buttonHandler == null)
            {
                WodIdHandlers.TryGetValue(DefaultItemType, out buttonHandler);
            }

            return buttonHandler;
        }
    }
}
