/*
 * Shared base for march models on the world map. It owns the pooled player-name tag and
 * not-targetable marker that float above the model, colors the tag by attribution, and forwards
 * clicks as march and camera-follow events. Stored values survive disable: OnEnable replays them
 * through the property setters, which fetch pooled objects again, and OnDisable releases them.
 * Subclasses supply the yaw and the animator calls.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.UI.Colors;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

public abstract class MarchVehicleComponentBase : WorldmapCameraFollowObject, PELSALIA.Millennium.IMarchVehicleComponent
{
	#region Lifecycle

	/// <summary>
	/// Prefab for the player name and marker above the vehicle
	/// </summary>
	[SerializeField] private MarchDisplayPrefabs _marchDisplayPrefabs;
	[SerializeField] private MarchClickComponent _marchClickComponent;
	[SerializeField] private Transform _attachPoint;

	private GameObject _playerNameObject;
	private Vector3    _playerNameOffset;
	private string     _playerName;

	private GameObject _notTargetableObject;
	private Vector3    _notTargetableOffset;
	private bool       _targetable = true;

	private Attribution _attribution;
	
	private long _marchId;
	
	protected virtual void OnEnable()
	{
		PlayerName = _playerName;
		Targetable = _targetable;
		// Attribution comes after PlayerName because its setter colors only a name tag that
		// already exists.
		Attribution = _attribution;

		if (_marchClickComponent == null)
		{
			_marchClickComponent = GetComponentInChildren<MarchClickComponent>();
		}

		if (_marchClickComponent != null)
		{
			// Subscribing here and unsubscribing in OnDisable keeps one handler per enable cycle.
			_marchClickComponent.OnClick += OnMarchClicked;
			// The click component gets the id only here, so an id set while enabled reaches it at
			// the next enable.
			_marchClickComponent.MarchId = _marchId;
		}
	}

	protected virtual void OnDisable()
	{
		// Null and true recycle the name tag and not-targetable marker; the stored values are
		// kept, so a later OnEnable restores them.
		string playerName = _playerName;
		bool targetable = _targetable;
		PlayerName = null;
		Targetable = true;
		_playerName = playerName;
		_targetable = targetable;

		if (_marchClickComponent != null)
		{
			_marchClickComponent.OnClick -= OnMarchClicked;
		}
	}
	#endregion Lifecycle

	public abstract float Angle { get; set; }
	public override Vector3 FollowPosition
	{
		get
		{
			return transform.position;
		}
	}
	public MarchDisplayPrefabs MarchDisplayPrefabs
	{
		set { _marchDisplayPrefabs = value; }
	}

	public MarchClickComponent ClickComponent
	{
		get { return _marchClickComponent; }
	}

	public Transform AttachPoint => _attachPoint;
	public Transform Transform => transform;

	public Vector3 Position
	{
		get
		{
			return transform.position;
		}
		set
		{
			transform.position = value;

			// The tag and marker follow the model only through this setter, each at its fixed
			// offset.
			if (_playerNameObject != null)
			{
				_playerNameObject.transform.position = value + _playerNameOffset;
			}

			if (_notTargetableObject != null)
			{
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

			if (!string.IsNullOrEmpty(value))
			{
				if (_playerNameObject == null)
				{
					// The tag is fetched once and reused, and later names only rewrite its text.
					// Its offset is the prefab's own position.
					_playerNameObject = _marchDisplayPrefabs.PlayerNamePrefab.GetPoolObject();
					_playerNameOffset = _marchDisplayPrefabs.PlayerNamePrefab.transform.position;
				}

				Text text = _playerNameObject.GetComponentInChildren<Text>();
				text.text = value;
			}
			else if (_playerNameObject != null)
			{
				// A null or empty name returns the tag to the pool.
				_playerNameObject.Recycle();
				_playerNameObject = null;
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

			if (value)
			{
				if (_notTargetableObject != null)
				{
					_notTargetableObject.Recycle();
					_notTargetableObject = null;
				}
			}
			else if (_notTargetableObject == null)
			{
				// The marker exists only while not targetable; setting true returns it to the
				// pool.
				_notTargetableObject = _marchDisplayPrefabs.NotTargetablePrefab.GetPoolObject();
				_notTargetableOffset = _marchDisplayPrefabs.NotTargetablePrefab.transform.position;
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
			AttributionColor attributionColor = _marchDisplayPrefabs.AttributionColorsMarchName[value];

			// A null color entry or a missing name tag leaves the colors unchanged, and the
			// outline component is optional.
			if (attributionColor != null && _playerNameObject != null)
			{
				Text text = _playerNameObject.GetComponentInChildren<Text>();
				text.color = attributionColor.Color;

				BoxOutline boxOutline = _playerNameObject.GetComponentInChildren<BoxOutline>();
				if (boxOutline)
				{
					boxOutline.effectColor = attributionColor.ColorOutline;
				}
			}
		}
	}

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

	#region Animation

	/// <summary>
	/// No-op defaults, so models without an animator can ignore animation calls.
	/// </summary>
	public virtual void SetTrigger(int id)
	{
	}

	public virtual void ResetTrigger(int id)
	{
	}

	public virtual void SetAnimatorBool(int id, bool value)
	{

	}

	#endregion Animation
	
	public void OnMarchClicked()
	{
		// Sends the march id first, then asks the camera to follow this object.
		EventsManager.SendEvent(new MarchClickedEvent().Set(_marchId));
		EventsManager.SendEvent(new ElroRia.Millenium.WorldMap.Events.WorldMapCameraFollowEvent().Set(this));
	}
}
