/*
 * Scrolls the main texture offset of the renderer's shared material at AnimSpeedX and AnimSpeedY,
 * advancing one step per update handler tick. The handler is started in Awake and OnEnable and
 * stopped on disable or destroy.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Serialization;

namespace ElroRia.Millenium.Utils
{
    [RequireComponent(typeof(Renderer), typeof(UpdateHandlerFactory))]
    public class TextureAniOffset : MoonshotsMonoBehaviour
    {
        /// <summary>
        /// Speeds are divided by this, so an AnimSpeedX of 1 moves the offset 0.1 UV units per
        /// second.
        /// </summary>
        private const float DIVISOR = 10f;

        /// <summary>
        /// FormerlySerializedAs keeps values that were saved under the older field names.
        /// </summary>
        [FormerlySerializedAs("animspeed_x")]
        [SerializeField]
        protected float AnimSpeedX;
        [FormerlySerializedAs("animspeed_y")]
        [SerializeField]
        protected float AnimSpeedY;

        private float _offsetX;
        private float _offsetY;
        private Renderer _renderer;
        private UpdateHandler _updateHandler;

        void Awake()
        {
            _renderer = GetComponent<Renderer>();
            _updateHandler = this.CreateUpdateHandler(UpdateTexture);
            _updateHandler.StartUpdate();
        }

        void OnEnable()
        {
            _updateHandler.StartUpdate();
        }

        void OnDestroy()
        {
            _updateHandler.StopUpdate();
        }

        void OnDisable()
        {
            _updateHandler.StopUpdate();
        }

        void UpdateTexture()
        {
            if (_renderer)
            {
                _offsetX += Time.deltaTime * AnimSpeedX / DIVISOR;
                _offsetY += Time.deltaTime * AnimSpeedY / DIVISOR;

                // Writing sharedMaterial changes the material asset, so every renderer sharing it
                // scrolls too; the offsets are not reset on enable, so scrolling resumes where it
                // stopped.
                _renderer.sharedMaterial.mainTextureOffset = new Vector2(_offsetX, _offsetY);
            }
        }
    }
}
