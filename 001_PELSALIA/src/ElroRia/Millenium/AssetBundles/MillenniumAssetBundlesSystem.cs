/*
 * Chooses the asset bundle variant, either standard ("sd") or high definition ("hd"), and
 * registers a "ClearCache" console command that clears the asset bundle cache. The variant comes
 * from the saved HD setting when one exists. Otherwise it follows the graphics tier, and that
 * choice is written to the setting. The manifest name gets a ".json" suffix, and both scene
 * loaders pass straight through to the base class.
 */
using System;
using Opencoding.CommandHandlerSystem;
using UnityEngine;
using UnityEngine.Rendering;
using ElroRia.Moonshots.Shared;
using Systems = ElroRia.Moonshots.Shared.Systems;

namespace ElroRia.Millenium.AssetBundles
{
    public class MillenniumAssetBundlesSystem : AssetBundlesSystem
    {
        public const string HIGH_DEFINITION = "hd";
        public const string STANDARD_DEFINITION = "sd";

        [SerializeField]
        private PELSALIA.Millennium.Setting HDSetting;

        public override void PostAwakeSystem()
        {
            base.PostAwakeSystem();

            CommandHandlers.RegisterCommandHandler(
                () => { Systems.Get<AssetBundlesSystem>().CleanCache(); },
                "ClearCache", null, null);
        }

        protected override string GetManifestName()
        {
            return base.GetManifestName() + ".json";
        }

        protected override void UpdateActiveVariants()
        {
            string activeVariant = STANDARD_DEFINITION;

            // Any graphics tier other than Tier1 defaults to high definition.
            if (Graphics.activeTier != GraphicsTier.Tier1)
            {
                activeVariant = HIGH_DEFINITION;
            }
            
            // A value the player has already saved overrides the tier-based default.
            if (HDSetting.IsValueOnSaveFile)
            {
                activeVariant = HDSetting.GetValue() ? HIGH_DEFINITION : STANDARD_DEFINITION;
            }
            else
            {
                // With no saved value yet, the detected choice is stored so that the setting
                // reflects it from now on.
                HDSetting.SetValue(String.Compare(activeVariant, HIGH_DEFINITION, StringComparison.OrdinalIgnoreCase) == 0);
            }

            // The chosen variant is added before the base update runs.
            variants.AddNewActiveVariant(activeVariant);
            base.UpdateActiveVariants();
        }

        public override IPromise LoadSceneAsync(AssetReference assetReference, bool isAdditive)
        {
            return base.LoadSceneAsync(assetReference, isAdditive);
        }
        
        public override IPromise LoadSceneAsync(string sceneBundleName, string sceneName, bool isAdditive)
        {
            return base.LoadSceneAsync(sceneBundleName, sceneName, isAdditive);
        }
    }
}
