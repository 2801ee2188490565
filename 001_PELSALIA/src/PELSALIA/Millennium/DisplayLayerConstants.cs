/*
 * Holds fixed Unity layer indices as constants and, as an asset validator, checks that the
 * project's layer names still map to those indices.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {

    public class DisplayLayerConstants : ScriptableObject, IValidateAssetCallbackReceiver {

        public const int WORLD_MAP_LAYER = 8;
        public const int PROSPECTING_LAYER = 9;
        public const int PLAYER_BASE_LAYER = 10;
        public const int OVERLAY_LAYER = 13;
        public const int UI_3D_MODEL_LAYER = 15;
        public const int LOADING_SCREEN_LAYER = 16;

        #region IValidateAssetCallbackReceiver implementation

        public bool IsAssetValid() {

            // NameToLayer returns -1 for an unknown name, so a renamed, removed or moved layer
            // makes the asset invalid instead of leaving the constants pointing at the wrong
            // layer.
            return (
                LayerMask.NameToLayer("WorldMap") == WORLD_MAP_LAYER &&
                LayerMask.NameToLayer("Prospecting") == PROSPECTING_LAYER &&
                LayerMask.NameToLayer("PlayerBase") == PLAYER_BASE_LAYER &&
                LayerMask.NameToLayer("Overlay") == OVERLAY_LAYER &&
                LayerMask.NameToLayer("UI3DModels") == UI_3D_MODEL_LAYER &&
                LayerMask.NameToLayer("LoadingScreen") == LOADING_SCREEN_LAYER
            );
        }

        #endregion
    }
}
