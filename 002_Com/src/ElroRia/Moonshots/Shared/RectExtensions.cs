/*
 * Geometry helpers for Unity Rects. They give the bounding box of two or many rects and the
 * overlap of two. They also clip a segment against a rect with Liang–Barsky parameters, where t
 * runs from 0 at the start to 1 at the end.
 */
namespace ElroRia.Moonshots.Shared
{
	using UnityEngine;

	public static class RectExtensions
	{
		public static Rect Combine(this Rect rect, Rect otherRect)
		{
			Rect resultRect = new Rect();
			resultRect.x = Mathf.Min(rect.x, otherRect.x);
			resultRect.y = Mathf.Min(rect.y, otherRect.y);
			// (0,0,1,1) combined with (2,2,1,1) gives (0,0,3,3): the lowest corner out to the
			// farthest far edge.
			resultRect.width = Mathf.Max(rect.x + rect.width, otherRect.x + otherRect.width) - resultRect.x;
			resultRect.height = Mathf.Max(rect.y + rect.height, otherRect.y + otherRect.height) - resultRect.y;

			return resultRect;
		}

		public static Rect Intersect(this Rect rect, Rect otherRect)
		{
			Rect resultRect = new Rect();
			resultRect.x = Mathf.Max(rect.x, otherRect.x);
			resultRect.y = Mathf.Max(rect.y, otherRect.y);
			// Rects that do not overlap give a negative width or height, e.g. x spans of 0..1 and
			// 2..3 give x 2 and width -1.
			resultRect.width = Mathf.Min(rect.x + rect.width, otherRect.x + otherRect.width) - resultRect.x;
			resultRect.height = Mathf.Min(rect.y + rect.height, otherRect.y + otherRect.height) - resultRect.y;

			return resultRect;
		}

		public static Rect Combine(this Rect rect, Rect[] otherRect)
		{
			for (int i = 0; i < otherRect.Length; i++)
			{
				rect = Combine(rect, otherRect[i]);
			}

			return rect;
		}

		public static bool Intersects(this Rect rect, float x0, float y0, float x1, float y1)
		{
			var lineVectorX = x1 - x0;
			var lineVectorY = y1 - y0;

			var intersectionStart = 0f;
			var intersectionEnd = 1f;

			// Each pass sets relativeToMinXCoef to the direction component heading out through one
			// edge, and relativeToMaxXCoef to how far the start lies inside that edge. Their
			// quotient is the t where the line crosses that edge.
			for (var edgeCheck = 0; edgeCheck < 4; edgeCheck++)
			{
				float relativeToMinXCoef = 0f;
				float relativeToMaxXCoef = 0f;

				switch (edgeCheck)
				{
					case 0: // Left edge
						relativeToMinXCoef = -lineVectorX;
						relativeToMaxXCoef = -(rect.xMin - x0);
						break;
					case 1: // Right edge
						relativeToMinXCoef = lineVectorX;
						relativeToMaxXCoef = rect.xMax - x0;
						break;
					case 2: // Top edge
						relativeToMinXCoef = -lineVectorY;
						relativeToMaxXCoef = -(rect.yMin - y0);
						break;
					case 3: // Bottom edge
						relativeToMinXCoef = lineVectorY;
						relativeToMaxXCoef = rect.yMax - y0;
						break;
				}

				// The segment is parallel to this edge and outside it, so no part of it can be
				// inside.
				if (relativeToMinXCoef == 0 && relativeToMaxXCoef < 0)
				{
					return false;
				}

				// When relativeToMinXCoef is zero, the quotient is infinite or NaN, but neither
				// branch below reads it.
				var iBoundaryCoef = relativeToMaxXCoef / relativeToMinXCoef;

				// A negative value means the line enters across this edge, which can only raise
				// the entry t; an entry past the current exit leaves nothing inside.
				if (relativeToMinXCoef < 0)
				{
					if (iBoundaryCoef > intersectionEnd)
					{
						return false;
					}

					if (iBoundaryCoef > intersectionStart)
					{
						intersectionStart = iBoundaryCoef; // Line enters clip rectangle
					}
				}
				else if (relativeToMinXCoef > 0)
				{
					if (iBoundaryCoef < intersectionStart)
					{
						return false;
					}

					if (iBoundaryCoef < intersectionEnd)
					{
						intersectionEnd = iBoundaryCoef; // Line exits clip rectangle
					}
				}
			}
			return true;
		}

		/// <summary>
		/// The part of the segment from start to end that lies inside the rect, by the same
		/// clipping as above; false when none of it does.
		/// </summary>
		public static bool Intersects(this Rect rect, Vector2 start, Vector2 end, out Vector2 clippedStart, out Vector2 clippedEnd)
		{
			Vector2 line = end - start;
			float[] towardsEdge = { -line.x, line.x, -line.y, line.y };
			// E.g. for rect (0,0,10,10), start (-5,5) and end (5,5): towardsEdge is -10, 10, 0, 0
			// and distanceToEdge is -5, 15, 5, 5. So enter becomes 0.5 and exit stays 1, and the
			// clip runs from (0,5) to (5,5).
			float[] distanceToEdge = { start.x - rect.xMin, rect.xMax - start.x, start.y - rect.yMin, rect.yMax - start.y };
			float enter = 0f;
			float exit = 1f;
			for (int edge = 0; edge < 4; edge++)
			{
				// If the segment is parallel to this edge and outside it, enter is pushed above
				// exit so the result is false.
				if (towardsEdge[edge] == 0)
				{
					if (distanceToEdge[edge] < 0)
					{
						enter = 1f;
						exit = 0f;
					}
					continue;
				}

				float boundary = distanceToEdge[edge] / towardsEdge[edge];
				if (towardsEdge[edge] < 0)
					enter = Mathf.Max(enter, boundary);
				else
					exit = Mathf.Min(exit, boundary);
			}

			clippedStart = start + line * enter;
			clippedEnd = start + line * exit;
			return enter <= exit;
		}
	}
}
