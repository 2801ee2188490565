/*
 * Shows a selection sprite that pulses its alpha along an easing curve, is tinted by attribution
 * and can track another transform. OnEnable restarts the curve and registers OnUpdate with the
 * update system. Each update advances the frame, sets the alpha, then snaps the position to the
 * followed transform. OnDisable unregisters and drops the target.
 */
using ElroRia.Millenium.UI.Colors;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class MarchSelectedComponent : MonoBehaviour
{
    #region member fields

    [SerializeField] private AttributionColors _attributionColors;
    [SerializeField] private AnimationCurve _easing;

    [SerializeField] private float _animSpeed = 1;

    private SpriteRenderer _spriteRenderer;
    private Attribution _attribution;

    private float _currentFrame;

    private Transform _followTransform;

    #endregion member fields

    #region lifecycle

    private void Awake()
    {
        // GetComponentInChildren checks this object first, so it finds the required SpriteRenderer
        // here before any child.
        _spriteRenderer = GetComponentInChildren<SpriteRenderer>();
    }

    private void OnEnable()
    {
        _currentFrame = 0;
        ApplyFrame();

        UpdatesSystem.AddUpdate(OnUpdate, this);

        // Reapplies the last stored attribution so a re-enabled marker gets its tint back.
        SetPlayerAttribution(_attribution);
    }

    private void OnDisable()
    {
        UpdatesSystem.RemoveUpdate(OnUpdate);
        _followTransform = null;
    }

    #endregion lifecycle

    public void SetPlayerAttribution(Attribution attribution)
    {
        _attribution = attribution;
        AttributionColor attributionColor = _attributionColors[attribution];

        // A null lookup result leaves the current color untouched.
        if (attributionColor != null)
        {
            _spriteRenderer.color = attributionColor.ColorOutline;
        }
    }

    private void OnUpdate()
    {
        // The frame is time scaled by speed, e.g. speed 2 over a 0.5 s frame adds 1.0; the curve's
        // own wrap mode decides values past its last key.
        _currentFrame += (Time.deltaTime * _animSpeed);

        ApplyFrame();
        ApplyFollow();
    }

    private void ApplyFollow()
    {
        if (_followTransform != null)
        {
            // A target that goes inactive is dropped for good, so the marker stays where it was.
            if (!_followTransform.gameObject.activeInHierarchy)
            {
                _followTransform = null;
                return;
            }
            transform.position = _followTransform.position;
        }
    }

    private void ApplyFrame()
    {
        float alpha = _easing.Evaluate(_currentFrame);
        _spriteRenderer.color = _spriteRenderer.color.SetAlpha(alpha);
    }

    public void SetFollowTransform(Transform followTransform)
    {
        _followTransform = followTransform;
        ApplyFollow();
    }
}
