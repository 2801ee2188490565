/*
 * Draws a scrolling arrow strip between a march's origin and target by moving the texture offset
 * of the strip's own material instance. Callers set the origin, target, speed, returning flag and
 * attribution. UpdateClipping then cuts the segment to the visible map region, places, stretches
 * and turns the arrows, and realigns the scroll; it runs again on each visible-region event. While
 * the component is enabled, a per-frame update keeps the scroll moving.
 */
using UnityEngine;
using ElroRia.Millenium.UI.Colors;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class MarchLineComponent : MonoBehaviour {
        const string FADE_PROPERTY = "_Fade";
        const string VEHICLE_POS_PROPERTY = "_VehiclePos";
        const string ORIGIN_DIST_PROPERTY = "_OriginDist";
        const string TARGET_DIST_PROPERTY = "_TargetDist";
        [SerializeField] AttributionColors _attributionColors;
        [SerializeField] Vector2 _speed;
        /// <summary>
        /// Unit direction of the serialized speed, computed once in Awake. It turns a clip distance
        /// into a texture offset along the scroll direction.
        /// </summary>
        [SerializeField] Vector2 _speedNormalized;
        [SerializeField] Color _color;
        [SerializeField] Transform _arrows;

        Material _material;
        float _offset;
        /// <summary>
        /// Texture scale read from the material before any Rescale call. Rescale multiplies this
        /// base value rather than the current scale, so repeated calls never compound.
        /// </summary>
        Vector2 _tiling;
        bool _fade;
        int _fadeId;
        int _vehiclePosId;
        int _originDistId;
        int _targetDistId;
        Vector2 _origin;
        Vector2 _target;
        float _clipOffset;
        bool _returning;

        void Awake() {
            _fadeId = Shader.PropertyToID(FADE_PROPERTY);
            _vehiclePosId = Shader.PropertyToID(VEHICLE_POS_PROPERTY);
            _originDistId = Shader.PropertyToID(ORIGIN_DIST_PROPERTY);
            _targetDistId = Shader.PropertyToID(TARGET_DIST_PROPERTY);
            _speedNormalized = _speed.normalized;
        }

        /// <summary>
        /// Unity calls OnEnable before Start on first activation, so the Setup call there finds no
        /// material yet. This call reapplies the cached scale, colour and fade once the material
        /// exists.
        /// </summary>
        void Start() {
            if (_material == null) {
                var mesh = GetComponentInChildren<MeshRenderer>();
                if (mesh != null) {
                    // Reading MeshRenderer.material gives this renderer its own material instance,
                    // which OnDestroy destroys. Scroll and colour changes therefore stay on this
                    // line and do not reach other renderers that share the asset.
                    _material = mesh.material;
                    _material.mainTextureOffset = Vector2.zero;
                    _offset = 0f;
                    _tiling = _material.mainTextureScale;
                }
            }
            Setup();
        }

        void OnEnable() {
            Setup();
            AddListeners();
        }

        void OnDestroy() {
            if (_material != null) {
                Destroy(_material);
            }
        }

        void OnDisable() {
            RemoveListeners();
            if (_material != null) {
                _material.mainTextureOffset = Vector2.zero;
                _offset = 0f;
            }
        }

        void AddListeners() {
            UpdatesManager.AddUpdate(UpdateLineAnimation, this);
            EventsManager.AddListener<WorldMapVisibleRegionUpdatedEvent>(OnWorldMapVisibleRegionUpdatedEvent);
        }

        void RemoveListeners() {
            UpdatesManager.RemoveUpdate(UpdateLineAnimation);
            EventsManager.RemoveListener<WorldMapVisibleRegionUpdatedEvent>(OnWorldMapVisibleRegionUpdatedEvent);
        }

        void OnWorldMapVisibleRegionUpdatedEvent(WorldMapVisibleRegionUpdatedEvent eventData) {
            UpdateClipping(eventData.VisibleRegionGlobal);
        }

        /// <summary>
        /// Stretches the texture over the arrows' length so the arrow spacing stays fixed in world
        /// units. For example, base tiling (1, 1) and a length of 5 give a scale of (5, 1).
        /// </summary>
        public void Rescale() {
            if( _material != null ) {
                _material.mainTextureScale =
                    new Vector2(_arrows.transform.localScale.x * _tiling.x, _tiling.y);
            }
        }

        public void Setup() {
            Rescale();
            SetColor(_color);
            SetFade(_fade);
        }

        void UpdateLineAnimation() {
            if (_material != null ) {
                _offset += Time.deltaTime;
                ApplyTextureOffset();
            }
        }

        /// <summary>
        /// The offset is the clip shift along the scroll direction plus the elapsed scroll. For
        /// example, with speed (2, 0), tiling x of 1, a clip offset of -8 and 0.5 s elapsed, x is
        /// -8 + 1 = -7.
        /// </summary>
        void ApplyTextureOffset() {
            if (_material != null) {
                var x = _speedNormalized.x * _tiling.x * _clipOffset;
                var y = _speedNormalized.y * _tiling.y * _clipOffset;
                _material.mainTextureOffset = new Vector2(x, y) + _speed * _offset;
            }
        }

        public void SetAttribution(Attribution attribution) {
            SetFade( !(attribution == Attribution.Own) );
            SetColor(_attributionColors[attribution].Color);
        }

        public void SetVehiclePosition(Vector3 vehiclePosition) {
            if (_material != null && _fade) {
                _material.SetVector(_vehiclePosId, vehiclePosition);
            }
        }

        public void SetFade(bool fade) {
            _fade = fade;
            if (_material != null) {
                _material.SetInt(_fadeId, fade ? 1 : 0);
            }
        }

        public void SetColor(Color color) {
            _color = color;
            if (_material != null) {
                _material.color = _color;
            }
        }

        public void SetSpeed(float speed) {
            _speed = new Vector2(speed, 0f);
        }

        public void SetAngle(float angle) {
            _arrows.transform.eulerAngles = new Vector3(90f, angle + 90f, 0f);
        }

        public void SetLength(float length) {
            _arrows.transform.localScale = new Vector3(length, _arrows.transform.localScale.y, _arrows.transform.localScale.z);
        }

        public void SetReturning(bool returning) {
            _returning = returning;
        }

        public void SetOriginTarget(Vector3 origin, Vector3 target) {
            _origin = MarchDisplayHelper.ToVector2(origin);
            _target = MarchDisplayHelper.ToVector2(target);
        }

        public void UpdateClipping(Rect visibleRegion) {
            Vector2 from;
            Vector2 to;
            // When the segment crosses the visible rect, from and to are the clipped ends, and the
            // shader gets each clipped end's distance to its true end. For example, origin (0,0),
            // target (10,0) and a visible part from (2,0) to (8,0) give 2 and 2. The clip offset
            // is then 2 when returning, otherwise -8, the negated distance from the origin to the
            // clipped end.
            if ( visibleRegion.Intersects(_origin, _target, out from, out to) ) {
                _clipOffset = (_returning ? (_target - to).magnitude : -(_origin - to).magnitude);
                if (_material != null && _fade) {
                    _material.SetFloat(_originDistId, (_origin - from).magnitude);
                    _material.SetFloat(_targetDistId, (_target - to).magnitude);
                }
            } else {
                _clipOffset = 0;
                from = _origin;
                to = _target;
            }

            var position = (to + from) * 0.5f;
            transform.position = MarchDisplayHelper.ToVector3(position);
            // SetLength must run before Rescale, because Rescale reads the new x scale of the
            // arrows.
            SetLength(Vector2.Distance(from, to));
            SetAngle(MarchDisplayHelper.GetAngle(from, to));
            Rescale();
            ApplyTextureOffset();
        }
    }
}
