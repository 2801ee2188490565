/*
 * Loads widgets from asset bundles by name, instantiates them and initializes each with a model
 * and parent before resolving a promise. Another overload takes a widget prefab directly: it
 * reuses a pooled instance with the prefab's name, or else instantiates a new one. Widgets that
 * are returned or pooled are re-parented under the pool container.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class WidgetLoader : AssetLoader<Widget> {
        /// <summary>
        /// Parent for idle widgets kept in the pool.
        /// </summary>
        private readonly Transform poolContainer;

        /// <summary>
        /// Initializes a new instance of the <see cref="WidgetLoader"/> class.
        /// </summary>
        /// <param name="assetBundleNameRoutes">Asset bundle name routes.</param>
        public WidgetLoader(IProvideBundleName assetBundleNameRoutes, Transform poolContainer) : base(assetBundleNameRoutes) {
            this.poolContainer = poolContainer;
        }

        /// <summary>
        /// Resolves only after both the base load and Initialize succeed; a rejection from either
        /// goes to the returned promise.
        /// </summary>
        public IPromise<Widget> GetAsset(string assetName, object model, Transform parent = null) {
            Promise<Widget> promise = new Promise<Widget>();

            GetAsset(assetName).Then(widget => {
                widget.Initialize(model, parent).Then(() => {
                    promise.Resolve(widget);
                }, promise.Reject);
            }, promise.Reject);

            return promise;
        }

        public override void ReturnAsset(Widget asset) {
            base.ReturnAsset(asset);
            // Runs after the base return, moving the widget under the pool container with its
            // scale reset.
            asset.transform.SetParentAndResetScale(poolContainer);
        }

        /// <summary>
        /// The bundle name comes from the routes, keyed by asset name; the loaded prefab is then
        /// instantiated.
        /// </summary>
        protected override IPromise<Widget> LoadAsset(string assetName) {
            Promise<Widget> promise = new Promise<Widget>();

            assetsBundlesSystem.LoadAssetAsync<GameObject>(
                    assetBundleNameRoutes.GetAssetBundleName(assetName),
                    assetName)
                    .Then(prefab => {
                        promise.Resolve(InstantiateWidgetPrefab(prefab, assetName));
                    }, promise.Reject);

            return promise;
        }

        private static Widget InstantiateWidgetPrefab(GameObject widgetPrefab, string assetName) {
            GameObject gameObject = Object.Instantiate(widgetPrefab);
            // Named after the asset rather than Unity's "(Clone)" name.
            gameObject.name = assetName;

            // GetComponent gives null when the prefab has no Widget, and the promise then resolves
            // with null.
            return gameObject.GetComponent<Widget>();
        }

        private static Widget InstantiateWidgetPrefab(Widget widgetPrefab, Transform parent) {
            Widget widget = Object.Instantiate(widgetPrefab);
            // Copying the prefab's name drops the "(Clone)" suffix, so the instance can later be
            // found by GetFromPool(asset.name).
            widget.name = widgetPrefab.name;

            return widget;
        }

        protected void AddToPool(Widget widget)
        {         base.AddToPool(widget);
            widget.transform.SetParentAndResetScale(poolContainer);
        }

        public IPromise<Widget> GetAsset(Widget asset, object model, Transform parent)
        {
            // Pool lookup uses the prefab's name; a miss creates a fresh instance.
            Widget prefabInstance = GetFromPool(asset.name);
            if (prefabInstance == null)
            {
                prefabInstance = InstantiateWidgetPrefab(asset, parent);
            }
            Promise<Widget> promise = new Promise<Widget>();
            // A failed Initialize rejects the returned promise.
            prefabInstance.Initialize(model, parent).Then(() =>
            {
                promise.Resolve(prefabInstance);
            }, promise.Reject);

            return promise;
        }

    }
}
