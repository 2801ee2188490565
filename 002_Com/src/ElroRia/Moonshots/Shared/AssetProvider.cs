/*
 * Static entry points that look up the registered AssetBundlesSystem on every call and forward to
 * it. ReturnWidget and GetAssetInformation first check that the system and its data exist and
 * otherwise do nothing or return null. The other methods need the system to be registered.
 * GetSpriteAndSet chains an image assignment onto the sprite load.
 */
using UnityEngine;
using UnityEngine.UI;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Shared
{
    public static class AssetProvider
    {
        public static void ReturnWidget(Widget asset)
        {
            // Unity's bool conversion is false for a missing or destroyed system, and returning a
            // widget is then skipped.
            if (Systems.Get<AssetBundlesSystem>())
                Systems.Get<AssetBundlesSystem>().ReturnWidget(asset);
        }

        public static bool SpriteExists(string assetId)
        {
            return Systems.Get<AssetBundlesSystem>().SpriteExists(assetId);
        }

        public static IPromise<Sprite> GetSprite(string assetId) {
            return Systems.Get<AssetBundlesSystem>().GetSprite(assetId);
        }
        
        /// <summary>
        /// The image is assigned only when the load resolves; a rejected load leaves the image
        /// unchanged and passes the rejection on.
        /// </summary>
        public static IPromise<Sprite> GetSpriteAndSet(string assetId, Image image) {

            return GetSprite(assetId)
            	.Then(sprite => {
		                SetImage(image, sprite);
	                }
            );
        }

        private static void SetImage(Image image, Sprite sprite) {
            // The image may have been destroyed while the sprite was loading; Unity's null check
            // catches that, and the sprite is then dropped.
            if (image != null) {
                image.sprite = sprite;
            }
        }
        
        public static IPromise<Widget> GetWidget(string assetId, object model, Transform parent = null) {
            return Systems.Get<AssetBundlesSystem>().GetWidget(assetId, model, parent);
		}

        public static IPromise<Widget> GetWidget(Widget assetPrefab, object model, Transform parent = null) {
            return Systems.Get<AssetBundlesSystem>().GetWidget(assetPrefab, model, parent);
		}

        public static AssetInformation GetAssetInformation(string guid) {
            // Returns null in edit mode, or before the database reference is loaded, instead of
            // touching the system.
            if (Application.isPlaying) {
                var assetBundleSystem = Systems.Get<AssetBundlesSystem>();
                if ((assetBundleSystem != null) && assetBundleSystem.AssetDatabaseReference) {
                    return assetBundleSystem.GetAssetInformation(guid);
                }
            }
            return null;
        }
        

        public static IPromise<GameObject> GetPrefab(string assetId) {
            return Systems.Get<AssetBundlesSystem>().GetPrefab(assetId);
		}
    }

}
