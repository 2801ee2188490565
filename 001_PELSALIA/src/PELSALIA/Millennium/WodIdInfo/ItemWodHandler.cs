/*
 * Base classes for the per-type item handlers. ItemWodHandler<T> is a component that reports the
 * full name of T as its ItemType, which the provider uses as its lookup key. It also loads the
 * shared icon widget prefab and supplies default amount text and a do-nothing get-more action.
 * ItemWodHandler<T, TS> adds a System property that fetches the backing system on first use and
 * caches it.
 */
using System;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.WodIdInfo
{
    public abstract class ItemWodHandler<T, TS> : ItemWodHandler<T>where T : IItemWod
                                                                    where TS : class, ISystem
    {
        protected ItemWodHandler() { }

        private TS _system;

        protected TS System
        {
            get
            {
                // A null result from Systems.Get is not cached, so the lookup repeats on the next
                // access.
                if (_system == null)
                    _system = Systems.Get<TS>();

                return _system;
            }
        }
    }

    public abstract class ItemWodHandler<T> : MonoBehaviour, IItemWodHandler where T : IItemWod
    {
        [SerializeField] protected AssetReference _iconWidgetReference;

        private Affixes _affixes;
        protected Affixes Affixes
        {
            get
            {
                if (_affixes == null)
                {
                    _affixes = Systems.Get<IAffixesHolder>().Affixes;
                }
                return _affixes;
            }
        }

        [SerializeField] private LocalizationKey _positiveQuantity;

        /// <summary>
        /// Matches the format of WodIdInfoProvider.DefaultItemType, since for a non-generic type
        /// FullName and ToString give the same string.
        /// </summary>
        private readonly string _itemType = typeof(T).FullName;

        public string ItemType
        {
            get { return _itemType; }
        }
        
        public abstract string GetName(int itemId);

        public abstract object GetIconWidgetParameters(int itemId, object originalData);

        /// <summary>
        /// The returned promise resolves with the Widget component of the loaded prefab, or is
        /// rejected with the load failure.
        /// </summary>
        public IPromise<Widget> GetIconWidget()
        {
            var promise = new Promise<Widget>();
            Systems.Get<AssetBundlesSystem>()
                   .LoadAssetAsync<GameObject>(_iconWidgetReference)
                   .Then(prefab => { promise.Resolve(prefab.GetComponent<Widget>()); }, promise.Reject);
            return promise;
        }

        public virtual string GetFormattedRewardAmount(string localizedAmount)
        {
            return _positiveQuantity.Text(localizedAmount);
        }

        public abstract long GetOwnedAmmount(int itemId);

        public virtual Action GetOnGetMoreAction(int itemId, long amountNeeded)
        {
            return _emptyAction;
        }

        /// <summary>
        /// One shared delegate, returned by every handler that does not override
        /// GetOnGetMoreAction.
        /// </summary>
        private static readonly Action _emptyAction = EmptyFunc;

        private static void EmptyFunc() { }
    }
}
