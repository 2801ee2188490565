/*
 * Animates a march line by scrolling the main texture offset of a child renderer's material each
 * frame, and styles the line by attribution. Start takes the material from the first child
 * MeshRenderer and remembers its original offset and tiling. Setup then reapplies tiling scaled by
 * the arrows' x scale, the stored color and the fade flag. OnEnable registers the scroll with
 * UpdatesSystem and OnDisable removes it. Every setter stores its value, so values set before a
 * material exists are applied later.
 */
using ElroRia.Moonshots.Millenium;
using UnityEngine;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.UI.Colors;
using ElroRia.Moonshots.Shared;

using Attribution = ElroRia.Millenium.WorldMap.Attribution;

public class MarchLineComponent : MonoBehaviour
{
	private const string FADE_PROPERTY = "_Fade";
	private const string VEHICLE_POS_PROPERTY = "_VehiclePos";

	[SerializeField] private AttributionColors _attributionColors;
	[SerializeField] private Vector2 _speed;
	[SerializeField] private Color _color;
	[SerializeField] private Transform _arrows;

	private Material _material;

	private Vector2 _offset;
	private Vector2 _tiling;
	private bool _fade;

	private int _fadeId;
	private int _vehiclePosId;

	private void Awake()
	{
		_fadeId = Shader.PropertyToID(FADE_PROPERTY);
		_vehiclePosId = Shader.PropertyToID(VEHICLE_POS_PROPERTY);
	}

	private void Start()
	{
		if (_material == null)
		{
			MeshRenderer r = GetComponentInChildren<MeshRenderer>();
			if (r != null)
			{
				// Renderer.material gives this renderer its own material instance, which is why
				// OnDestroy destroys it.
				_material = r.material;
				_offset = _material.mainTextureOffset;
				_tiling = _material.mainTextureScale;
			}
		}

		Setup();
	}

	private void OnEnable()
	{
		// On first enable this runs before Start, so _material is still null and the calls only
		// store values; Start repeats Setup once the material is found.
		Setup();
		UpdatesSystem.AddUpdate(UpdateLineAnimation, this);
	}

	private void OnDisable()
	{
		UpdatesSystem.RemoveUpdate(UpdateLineAnimation);
	}

	private void OnDestroy()
	{
		if (_material != null)
		{
			Destroy(_material);
		}
	}

	public void Rescale()
	{
		if (_material != null)
		{
			// Example: arrows scaled to length 5 with original tiling (2, 1) give tiling (10, 1),
			// so the arrow texture repeats more as the line stretches.
			_material.mainTextureScale = new Vector2(_arrows.transform.localScale.x * _tiling.x, _tiling.y);
		}
	}

	public void Setup()
	{
		Rescale();
		SetColor(_color);
		SetFade(_fade);
	}

	private void UpdateLineAnimation()
	{
		if (_material != null)
		{
			_offset += Time.deltaTime * _speed;
			_material.mainTextureOffset = _offset;
		}
	}

	/// <summary>
	/// Sets the attribution and updates the line's fade and color
	/// </summary>
	public void SetAttribution(Attribution attribution)
	{
		// Only the player's own lines are drawn without fade; every other attribution fades and
		// takes its color from the attribution table.
		SetFade(attribution != Attribution.Own);
		SetColor(_attributionColors[attribution].Color);
	}

	public void SetVehiclePosition(Vector3 vehiclePosition)
	{
		if (_material != null && _fade)
		{
			_material.SetVector(_vehiclePosId, vehiclePosition);
		}
	}

	/// <summary>
	/// Sets the line's fade.
	/// </summary>
	public void SetFade(bool fade)
	{
		_fade = fade;

		if (_material != null)
		{
			_material.SetInt(_fadeId, fade ? 1 : 0);
		}
	}

	/// <summary>
	/// Sets the line's color
	/// </summary>
	/// <param name="color"></param>
	public void SetColor(Color color)
	{
		_color = color;

		if (_material != null)
		{
			_material.color = _color;
		}
	}

	/// <summary>
	/// Sets the line's speed.
	/// </summary>
	/// <param name="speed">Speed.</param>
	public void SetSpeed(float speed)
	{
		_speed = new Vector2(speed, 0.0f);
	}

	/// <summary>
	/// Sets the line's rotation.
	/// </summary>
	/// <param name="angle">Angle.</param>
	public void SetAngle(float angle)
	{
		_arrows.transform.eulerAngles = new Vector3(90.0f, angle + 90.0f, 0.0f);
	}

	public void SetLength(float length)
	{
		_arrows.transform.localScale = new Vector3(length, _arrows.transform.localScale.y, _arrows.transform.localScale.z);
	}
}
