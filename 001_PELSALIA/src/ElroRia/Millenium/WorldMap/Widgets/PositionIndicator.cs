/*
 * Keeps an arrow on the edge of a viewport rectangle, pointing toward a target renderer on the
 * world map that is off screen. On each camera-move or map-position event, the target is mapped to
 * its nearest global position and projected with the main camera. The layout is hidden if the
 * projected point lies inside the viewport. Otherwise it is anchored where the line from the
 * centre toward the target meets the edge.
 */
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.Widgets
{
    public class PositionIndicator : Widget<PositionIndicatorParameters>
    {
        protected Rect ViewportRect;
        protected RectTransform RectTransformAnchor;
        protected RectTransform ArrowRectTransformAnchor;

        private WorldMapSystem _wordlMapSystem;
        private Renderer _targetToPoint;

        protected override IPromise InitializeData()
        {
            var worldCorners = new Vector3[4];
            rectTransform.GetWorldCorners(worldCorners);
            // Unity returns corners as bottom-left, top-left, top-right, bottom-right, so the
            // width is top-right x minus top-left x and the height is top-left y minus bottom-left
            // y.
            ViewportRect = new Rect(worldCorners[0].x, worldCorners[0].y, worldCorners[2].x - worldCorners[1].x, worldCorners[1].y - worldCorners[0].y);
            
            _wordlMapSystem = Systems.Get<WorldMapSystem>();
            // Stays hidden until OnInitialized has placed it once; as the first sibling it is
            // drawn behind the other children.
            gameObject.SetActive(false);
            transform.SetAsFirstSibling();

            return Promise.Resolved();
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            _targetToPoint = Model.Target; 
            
            ArrowRectTransformAnchor = _layoutInstance.transform.GetChild(0).GetComponent<RectTransform>();
            RectTransformAnchor = _layoutInstance.GetComponent<RectTransform>();
            
            // The handler ignores its argument, so null is enough to place the indicator before it
            // becomes visible.
            OnWorldMapCameraMovedEvent(null);
            gameObject.SetActive(true);
        }

        protected override void AddListeners()
        {
            this.Listeners()
                .Add<WorldMapCameraMovedEvent>(OnWorldMapCameraMovedEvent)
                .Add<ChangeWorldMapPositionEvent>(OnWorldMapCameraMovedEvent);
        }
        
        protected override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
        }

        public override void Dispose()
        {
            RectTransformAnchor = null;
            ArrowRectTransformAnchor = null;
            _layoutInstance.gameObject.SetActive(true);
            base.Dispose();
        }
        
        protected void OnWorldMapCameraMovedEvent(GameEvent eventData)
        {
            UpdatePositionButton();
        }

        protected virtual void UpdatePositionButton()
        {
            var objTransform = _targetToPoint.transform;
            var mapCoordinates = _wordlMapSystem.GetCoordinatesFromGlobalPosition(objTransform.position.x, objTransform.position.z);
            Vector3 objectPosition = _wordlMapSystem.GetClosestGlobalInfinitePosition(mapCoordinates);

            UpdatePositionButton(objectPosition);
        }
      
        protected virtual void UpdatePositionButton(Vector3 objectPosition)
        {
            if (Camera.main == null)
            {
                _layoutInstance.gameObject.SetActive(false);
                return;
            }

            // convert world point to screen
            var screenSpace = Camera.main.WorldToScreenPoint(objectPosition);

            // check if object is within the screen range
            var isInScreen = ViewportRect.Contains(screenSpace);

            if (isInScreen)
            {
                _layoutInstance.gameObject.SetActive(false);
                return;
            }

            _layoutInstance.gameObject.SetActive(true);
            var screenCenter = (Vector3) ViewportRect.center;
            var normalisedPosition = (screenSpace - screenCenter).normalized;
            var normX = Mathf.Abs(normalisedPosition.x);
            var normY = Mathf.Abs(normalisedPosition.y);
            var aspectRatio = ViewportRect.width / ViewportRect.height;
            // True means the ray leaves through the left or right edge, false through the top or
            // bottom; when normY is zero the ratio is infinite, so a side edge is chosen.
            var isLargerThanViewport = normX / normY > aspectRatio;

            // The dominant component becomes ±0.5, which puts the point on the edge, and the
            // aspect ratio converts the other component into an anchor fraction. For a 1600x900
            // viewport and direction (0.8, 0.6), 1.33 < 1.78 picks the top edge and scaling gives
            // (0.667, 0.5), so posX = 0.875 and posY = 1.0.
            normalisedPosition = isLargerThanViewport ? normalisedPosition / (2 * normX) : normalisedPosition / (2 * normY);
            var posX = normalisedPosition.x * (isLargerThanViewport ? 1 : 1f / aspectRatio) + 0.5f;
            var posY = normalisedPosition.y * (isLargerThanViewport ? aspectRatio : 1f) + 0.5f;

            RectTransformAnchor.anchorMin = new Vector2(posX, posY);
            RectTransformAnchor.anchorMax = new Vector2(posX, posY);
            // Scaling by a positive number keeps the direction's angle, so the arrow turns about z
            // to face the target.
            var buttonRot = Mathf.Atan2(normalisedPosition.y, normalisedPosition.x) * Mathf.Rad2Deg;
            ArrowRectTransformAnchor.transform.rotation = Quaternion.Euler(0, 0, buttonRot);
        }
    }
}
