/*
 * Shows or hides a position indicator widget for the player's base, depending on whether the base
 * is inside the main camera's view. Awake subscribes the handlers and OnDestroy removes the same
 * set. Game-state events control whether anything happens at all: checks run only while the state
 * is WORLD_MAP, and switching to any other state closes the widget. A show event stores the base's
 * renderer and runs the check at once, and three different camera or position events all lead to
 * the same visibility check. The _isOpened flag means open and close events go out only when the
 * shown state actually changes.
 */
using ElroRia.Millenium.Network;
using ElroRia.Millenium.Scripts.WorldMap.Events;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.Widgets
{
    public class PositionIndicatorManager : MonoBehaviour
    {
        [SerializeField]
        private AssetReference _playerBasePositionButton;

        private Renderer _playerBaseRenderer;
        /// <summary>
        /// _isOpened is true between a sent OpenWidget event and the matching CloseWidget;
        /// _shouldReact stays false until a WORLD_MAP state event arrives.
        /// </summary>
        private bool _isOpened;
        private bool _shouldReact;
	    private void Awake()
	    {
		    EventsManager.AddListener<GameStateChangedEvent>( OnChangeGameStateEvent );
		    EventsManager.AddListener<ShowPositionIndicatorEvent>( OnShowPositionIndicatorEvent );
		    // These three event types share one handler, which never reads its argument, so any of
		    // them simply triggers a fresh visibility check.
		    EventsManager.AddListener<UpdatePlayerBasePositionEvent>( OnWorldMapCameraMovedEvent );
		    EventsManager.AddListener<ChangeWorldMapPositionEvent>( OnWorldMapCameraMovedEvent ); 
		    EventsManager.AddListener<WorldMapCameraMovedEvent>(OnWorldMapCameraMovedEvent);
	    }

	    private void OnDestroy()
	    {
		    // Removes each subscription made in Awake, one for one.
		    EventsManager.RemoveListener<GameStateChangedEvent>( OnChangeGameStateEvent );
		    EventsManager.RemoveListener<ShowPositionIndicatorEvent>( OnShowPositionIndicatorEvent );
		    EventsManager.RemoveListener<UpdatePlayerBasePositionEvent>( OnWorldMapCameraMovedEvent );
		    EventsManager.RemoveListener<ChangeWorldMapPositionEvent>( OnWorldMapCameraMovedEvent );
		    EventsManager.RemoveListener<WorldMapCameraMovedEvent>( OnWorldMapCameraMovedEvent );
	    }

	    private void OnChangeGameStateEvent( GameStateChangedEvent eventData )
	    {
		    switch (eventData.ActiveGameState)
		    {
				case GameStateEnum.WORLD_MAP:
					_shouldReact = true;
					break;
				default:
					// Close first so the widget is not left open while the flag stops further
					// checks.
					CloseWidget();
					_shouldReact = false;
					break;
	   
		    }
	    }

	    private void OnShowPositionIndicatorEvent( ShowPositionIndicatorEvent eventData )
	    {
			_playerBaseRenderer = eventData.Renderer;
			// Passes null, which is fine because the handler ignores its argument; the check then
			// uses the renderer just stored.
			OnWorldMapCameraMovedEvent(null);
	    }

	    private void OnWorldMapCameraMovedEvent(GameEvent eventData)
	    {
		    if (!_shouldReact)
		    {
			    return;
		    }
			// With no renderer the check falls back to a position test on the system's base
			// position: the widget opens when that position is off screen.
			if (_playerBaseRenderer != null)
			{
				if (IsVisible(_playerBaseRenderer))
				{
					CloseWidget();
				}
				else
				{
					OpenWidget();
				}
			}
			else
			{	
				if (IsVisible(Systems.Get<WorldMapSystem>().PlayerBaseGlobalPosition))
				{
					CloseWidget();
				}
				else
				{
					OpenWidget();
				}
			}

	    }

	    /// <summary>
	    /// True when the given point lies inside the main camera's view; with no main camera the
	    /// point counts as not visible.
	    /// </summary>
	    public bool IsVisible( Vector3 position )
	    {
		    var camera = Camera.main;
		    if ( camera != null )
		    {
			    // Screen coordinates are in pixels, with z as depth; z > 0 rules out points behind
			    // the camera, which can still project inside the screen rect. On a 1920x1080
			    // camera, a point at screen (1921, 500, 10) counts as off screen.
			    var screenPoint = camera.WorldToScreenPoint( position );
			    return screenPoint.z > 0 && screenPoint.x >= 0 && screenPoint.x <= camera.pixelWidth && screenPoint.y >= 0 && screenPoint.y <= camera.pixelHeight;
		    }
		    return false;
	    }
	    
	    /// <summary>
	    /// Tests the renderer's bounding box against the camera frustum, so a base that is only
	    /// partly in view counts as visible.
	    /// </summary>
	    public static bool IsVisible( Renderer testRenderer )
	    {
		    if ( Camera.main != null )
		    {
			    var cameraPlanes = GeometryUtility.CalculateFrustumPlanes( Camera.main );
			    return GeometryUtility.TestPlanesAABB( cameraPlanes, testRenderer.bounds );
		    }
		    return false;
	    }

	    private void CloseWidget()
	    {
		    if ( _isOpened )
		    {
			    EventsManager.SendEvent( new CloseWidget().Set( _playerBasePositionButton.AssetName ) );
			    _isOpened = false;
		    } 
	    }

	    private void OpenWidget()
	    {
		    MillenniumNetworkSystem network = Systems.Get<MillenniumNetworkSystem>();
		    // During the first-time experience nothing is sent and _isOpened stays false, so a
		    // later check tries again.
		    if ( !_isOpened && !network.FirstTimeExperienceEnabled )
		    {
			    EventsManager.SendEvent( new OpenWidget().Set( _playerBasePositionButton.AssetName, null ) );
			    _isOpened = true;
		    }
	    }
    }
}
