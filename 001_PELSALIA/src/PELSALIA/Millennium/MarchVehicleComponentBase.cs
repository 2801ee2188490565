/*
 * A march vehicle in the world that the camera can follow. It owns two pooled overlays, a
 * player-name label and a not-targetable marker, which move with it at offsets copied from the
 * prefabs' own positions. Setting PlayerName or Targetable takes an overlay from its pool or gives
 * it back. Attribution recolours the label, but only one that already exists. OnEnable reapplies
 * the stored values in that order and wires the click handler, and OnDisable releases the
 * overlays. A click sends a march-clicked event and then a camera-follow event for this vehicle.
 */
using ElroRia.Millenium.Inputs.World;
using ElroRia.Millenium.UI.Colors;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    public abstract class MarchVehicleComponentBase : WorldmapCameraFollowObject, IMarchVehicleComponent
    {
        /// <summary>
        /// Has to be assigned, in the inspector or through the setter, before a name, a false
        /// Targetable or an Attribution is set, because those setters read prefabs and colours from
        /// it.
        /// </summary>
        [SerializeField] private MarchDisplayPrefabs _marchDisplayPrefabs;
        [SerializeField] private MarchClickComponent _marchClickComponent;
        [SerializeField] private Transform _attachPoint;
        private GameObject _playerNameObject;
        /// <summary>
        /// Taken from the prefab's own transform position and added to the vehicle position.
        /// </summary>
        private Vector3 _playerNameOffset;
        private string _playerName;
        private GameObject _notTargetableObject;
        private Vector3 _notTargetableOffset;
        private bool _targetable = true;
        private Attribution _attribution;
        private long _marchId;

        public abstract float Angle { get; set; }
        
        public override Vector3 FollowPosition
        {
            get { return transform.position; }
        }

        public MarchDisplayPrefabs MarchDisplayPrefabs
        {
            set { _marchDisplayPrefabs = value; }
        }

        public MarchClickComponent ClickComponent
        {
            get { return _marchClickComponent; }
        }

        public Transform AttachPoint
        {
            get { return _attachPoint; }
        }

        public Transform Transform
        {
            get { return transform; }
        }

        public Vector3 Position
        {
            get { return transform.position; }
            set
            {
                // An unchanged position skips the work. The overlays move only through this
                // setter, so a newly taken overlay is placed on the vehicle's next move.
                if (transform.position != value)
                {
                    transform.position = value;
                    if (_playerNameObject != null)
                            _playerNameObject.transform.position = value + _playerNameOffset;

                    if (_notTargetableObject != null)
                            _notTargetableObject.transform.position = value + _notTargetableOffset;
                }    
            }
        }

        public string PlayerName
        {
            get
            {
                return _playerName;
            }
            set
            {
                _playerName = value;

                // A null or empty name gives the label back. The first non-empty name takes a
                // label, and later names reuse it.
                if (!string.IsNullOrEmpty(value))
                {
                    if (_playerNameObject == null)
                    {
                        _playerNameObject = _marchDisplayPrefabs.PlayerNamePrefab.GetPoolObject();
                        _playerNameOffset = _marchDisplayPrefabs.PlayerNamePrefab.transform.position;
                    }

                    var text = _playerNameObject.GetComponentInChildren<Text>();
                    // The label's colour is not set here. Assigning Attribution afterwards colours
                    // a newly taken label.
                    text.text = value;
                }
                else
                {
                    if (_playerNameObject != null)
                    {
                        _playerNameObject.Recycle();
                        _playerNameObject = null;
                    }
                }
            }
        }

        public bool Targetable
        {
            get 
            {
                return _targetable;
            }

            set
            {
                _targetable = value;

                // True gives the marker back, and false takes one if none is held.
                if (value)
                {
                    if (_notTargetableObject != null)
                    {
                        _notTargetableObject.Recycle();
                        _notTargetableObject = null;
                    }
                }
                else
                {
                    if (_notTargetableObject == null)
                    {
                        _notTargetableObject = _marchDisplayPrefabs.NotTargetablePrefab.GetPoolObject();
                        _notTargetableOffset = _marchDisplayPrefabs.NotTargetablePrefab.transform.position;
                    }
                }
            }
        }

        public Attribution Attribution
        {
            get
            {
                return _attribution;
            }

            set
            {
                _attribution = value;
                // Looks up the colour entry for the attribution. If there is no entry or no label,
                // nothing is recoloured, but the value is still stored.
                AttributionColor attributionColor = _marchDisplayPrefabs.AttributionColorsMarchName[value];

                if (attributionColor != null && _playerNameObject != null)
                {

                    var text = _playerNameObject.GetComponentInChildren<Text>();
                    text.color = attributionColor.Color;

                    var boxOutline = _playerNameObject.GetComponentInChildren<BoxOutline>();

                    if (boxOutline)
                    {
                        boxOutline.effectColor = attributionColor.ColorOutline;
                    }
                }
            }
        }
        
        /// <summary>
        /// The click component receives this id only in OnEnable. OnMarchClicked, however, always
        /// uses the current value.
        /// </summary>
        public long MarchId
        {
            get
            {
                return _marchId;
            }

            set
            {
                _marchId = value;
            }
        }

        public virtual void SetTrigger(int id) { }
        public virtual void ResetTrigger(int id) { }
        public virtual void SetAnimatorBool(int id, bool value) { }

        protected virtual void OnEnable()
        {
            // PlayerName is reapplied before Attribution, so the recolour can find the label that
            // was just restored.
            PlayerName = _playerName;
            Targetable = _targetable;
            Attribution = _attribution;

            if (_marchClickComponent == null)
            {
                // Falls back to a child lookup when no click component was assigned.
                _marchClickComponent = GetComponentInChildren<MarchClickComponent>();
            }

            if (_marchClickComponent != null)
            {
                // Subscribed here and removed in OnDisable, so each enable and disable pair leaves
                // one handler at most.
                _marchClickComponent.OnClick += OnMarchClicked;
                _marchClickComponent.MarchId = _marchId;
            }
        }

        /// <summary>
        /// This releases the overlays but keeps _playerName and _targetable, so OnEnable can
        /// restore them.
        /// </summary>
        protected virtual void OnDisable()
        {
            var playerName = _playerName;
            var targetable = _targetable;
            PlayerName = null;
            // True is the branch that gives the marker back to its pool.
            Targetable = true;
            _playerName = playerName;
            _targetable = targetable;

            if (_marchClickComponent != null)
            {
                _marchClickComponent.OnClick -= OnMarchClicked;
            }
        }

        public void OnMarchClicked()
        {   
            // The march-clicked event is sent before the camera-follow event for this vehicle.
            EventsManager.SendEvent(new MarchClickedEvent().Set(_marchId));
            EventsManager.SendEvent<WorldMapCameraFollowEvent>(new WorldMapCameraFollowEvent().Set(this));
        }
    }
}
