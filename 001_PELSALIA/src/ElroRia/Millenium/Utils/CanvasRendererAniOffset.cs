/*
 * Scrolls the main texture of the CanvasRenderer's material by adding _animSpeed to an accumulated
 * offset on every update handler tick. The offset restarts at zero each time the component is
 * enabled, and ticking stops when it is disabled or destroyed.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Utils
{
    [RequireComponent(typeof(CanvasRenderer), typeof(UpdateHandlerFactory))]
    public class CanvasRendererAniOffset : MoonshotsMonoBehaviour
    {
        [SerializeField]
        private Vector2 _animSpeed;
        CanvasRenderer _renderer;
        UpdateHandler _updateHandler;
        private Vector2 _offset;

        void Awake()
        {
            _renderer = GetComponent<CanvasRenderer>();
            _updateHandler = this.CreateUpdateHandler(UpdateTexture);
            _updateHandler.StartUpdate();
        }

        void OnEnable()
        {
            _offset = Vector2.zero;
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
            if (_renderer != null)
            {
                // The step is not scaled by Time.deltaTime, so _animSpeed is an offset per tick:
                // with (0.01, 0) the texture moves 0.01 UV units along u each tick.
                _offset += _animSpeed;
                var mat = _renderer.GetMaterial();
                if (mat != null)
                {
                    mat.mainTextureOffset = _offset;
                }
            }
        }
    }
}
