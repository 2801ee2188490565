/*
 * A Unity component system that hands out Widget instances through a WidgetLoader built from the
 * serialized asset database reference and this object's transform. AwakeSystem publishes the
 * transform as ModularLayoutLoader's pool transform, and PostAwakeSystem creates the loader.
 * GetWidget and ReturnWidget dereference _widgetLoader, so PostAwakeSystem must run before either
 * of them is called.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Shared
{
    public class WidgetsLoaderSystem : MonoBehaviour, ISystem
    {
        [SerializeField] AssetDatabaseReference _assetdatabase;

        /// <summary>
        /// Null until PostAwakeSystem assigns it.
        /// </summary>
        WidgetLoader _widgetLoader;

        [SerializeField] Transform[] _emptyPoolTransforms = new Transform[20];

        public WidgetsLoaderSystem()
        {
            //do nothing
        }

        public void AwakeSystem()
        {
            ModularLayoutLoader.PoolTransform = transform;
        }

        public void PostAwakeSystem()
        {
            _widgetLoader = new WidgetLoader(_assetdatabase, transform);
        }

        /// <summary>
        /// Looks the widget up by asset id and returns the loader's own promise, so callers chain
        /// on the same instance.
        /// </summary>
        public IPromise<Widget> GetWidget(string assetId, object model, Transform parent = null)
        {
            var watch = DebugDataEntryUtils.StartStopWatch();
            var layoutResultPromise = _widgetLoader.GetAsset(assetId, model, parent);
            layoutResultPromise.Then(
                (widgetInstance) =>
                {
                });

            return layoutResultPromise;
        }

        /// <summary>
        /// Overload taking a Widget asset instead of an id, otherwise the same as the id-based
        /// GetWidget.
        /// </summary>
        public IPromise<Widget> GetWidget(Widget asset, object model, Transform parent = null)
        {
            var watch = DebugDataEntryUtils.StartStopWatch();
            var layoutResultPromise = _widgetLoader.GetAsset(asset, model, parent);
            layoutResultPromise.Then((widgetInstance) =>
                {
                });

            return layoutResultPromise;
        }

        /// <summary>
        /// Delegates directly to the loader's ReturnAsset.
        /// </summary>
        public void ReturnWidget(Widget asset)
        {
            _widgetLoader.ReturnAsset(asset);
        }
    }
}
