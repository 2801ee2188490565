/*
 * Places and colors a single straight piece of a skill-tree line as a UI rect. InitializeData
 * calls DrawLine once with the model's start and end points. Axis-aligned pieces are anchored at
 * the start point through a pivot on the edge facing away from the end, while diagonal pieces are
 * centered on the midpoint and rotated along the line. The color comes from HighlightLine, which
 * OnDataChanged reapplies later without touching position or size.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.SkillTree
{
    public class SkillTreeLineSegmentParameters : WidgetParameters
    {
        public Vector3 StartWorldPosition;
        public Vector3 EndWorldPosition;
        public bool HighlightLine;
    }

    public class SkillTreeLineSegment : Widget<SkillTreeLineSegmentParameters>
    {
        [SerializeField] private ColorReference LitLineColor;
        [SerializeField] private ColorReference UnlitLineColor;
        /// <summary>
        /// Thickness of the line: it is the rect's width for diagonals and fills in the zero
        /// dimension for straight pieces.
        /// </summary>
        [SerializeField] private int SkillTreeLineWidth = 8;
        
        public enum LineDirection
        {
            LEFT,
            RIGHT,
            UP,
            DOWN,
            DIAGONAL
        }

        private Vector2 GetPivotForLine(LineDirection direction)
        {
            switch (direction)
            {
                case LineDirection.DOWN:
                    return new Vector2(0.5f, 1);
                case LineDirection.RIGHT:
                    return new Vector2(0, 0.5f);
                case LineDirection.UP:
                    return new Vector2(0.5f, 0);
                case LineDirection.LEFT:
                    return new Vector2(1, 0.5f);
                case LineDirection.DIAGONAL:
                    return new Vector2(0.5f, 0.5f);
            }
            return Vector2.one;
        }

        public Vector2 FindMidpoint(Vector2 startPoint, Vector2 endPoint)
        {
            var midpoint = new Vector2((startPoint.x + endPoint.x) / 2, (startPoint.y + endPoint.y) / 2);
            return midpoint;
        }

        public void DrawLine(Vector3 startPosition, Vector3 endPosition)
        {
            // A piece counts as diagonal only when both x and y differ; equal x or equal y goes to
            // the axis-aligned path.
            if (startPosition.x != endPosition.x && startPosition.y != endPosition.y)
            {
                HandleDiagonalPositioning(startPosition, endPosition);
            }
            else
            {
                HandleRegularPositioning(startPosition, endPosition);
            }
            
            if (Model.HighlightLine)
            {
                LightLine();
            }
            else
            {
                UnlightLine();
            }
        }

        protected void HandleDiagonalPositioning(Vector3 startPosition, Vector3 endPosition)
        {
            // Casting to Vector2 drops z, so length and rotation use only the x/y difference.
            var lineVector = (Vector2)(startPosition - endPosition);
            var lineRectTransform = gameObject.GetComponent<RectTransform>();
            lineRectTransform.pivot = GetPivotForLine(LineDirection.DIAGONAL);
            var widthHeight = new Vector2
            {
                x = SkillTreeLineWidth,
                y = lineVector.magnitude
            };
            // For start (0,0) and end (30,40), lineVector is (-30,-40), so the rect is 8 by 50 and
            // centered at (15,20). The Vector2 assignment sets local z to 0.
            gameObject.transform.localPosition = FindMidpoint(startPosition, endPosition);
            // Turns the rect's up axis onto the line. Because the rect is centered and its height
            // is the full length, either direction along the line covers the same span.
            gameObject.transform.rotation = Quaternion.FromToRotation(Vector3.up, lineVector);
            lineRectTransform.sizeDelta = widthHeight;
        }

        protected void HandleRegularPositioning(Vector3 startPosition, Vector3 endPosition)
        {
            LineDirection lineDirection;
            var lineVector = startPosition - endPosition;
            var widthHeight = new Vector2(Mathf.Abs(lineVector.x), Mathf.Abs(lineVector.y));

            // lineVector is start minus end, so a negative x means the end lies to the right. The
            // pivot then sits on the left edge, and the rect extends rightward from the start
            // point.
            if (lineVector.x < 0)
            {
                lineDirection = LineDirection.RIGHT;
            }
            else if (lineVector.x > 0)
            {
                lineDirection = LineDirection.LEFT;
            }
            else if (lineVector.y < 0)
            {
                lineDirection = LineDirection.UP;
            }
            else if (lineVector.y > 0)
            {
                lineDirection = LineDirection.DOWN;
            }
            else
            {
                // Start and end are the same point, so no positioning is done, though DrawLine
                // still applies the color.
                return;
            }

            var lineRectTransform = gameObject.GetComponent<RectTransform>();
            lineRectTransform.pivot = GetPivotForLine(lineDirection);
            var imageWidthHeight = new Vector2
            {
                x = widthHeight.x == 0 ? SkillTreeLineWidth : widthHeight.x,
                y = widthHeight.y == 0 ? SkillTreeLineWidth : widthHeight.y
            };
            // Positions are written to localPosition, so they act as coordinates in the parent's
            // space.
            gameObject.transform.localPosition = startPosition;
            // Clears any rotation so the width and height lie along the parent's axes.
            gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
            lineRectTransform.sizeDelta = imageWidthHeight;
        }

        /// <summary>
        /// Reapplies only the lit or unlit color; geometry stays as InitializeData drew it.
        /// </summary>
        protected override IPromise OnDataChanged()
        {
            if (Model.HighlightLine)
            {
                LightLine();
            }
            else
            {
                UnlightLine();
            }
            return base.OnDataChanged();
        }

        public void LightLine()
        {
            GetComponent<ImageMoonshots>().ColorReference = LitLineColor;
        }

        public void UnlightLine()
        {
            GetComponent<ImageMoonshots>().ColorReference = UnlitLineColor;
        }

        protected override IPromise InitializeData()
        {
            DrawLine(Model.StartWorldPosition, Model.EndWorldPosition);
            return Promise.Resolved();
        }
    }
}
