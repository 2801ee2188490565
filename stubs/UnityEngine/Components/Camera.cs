// Engine stand-in: UnityEngine.Camera: no rendering; it holds its settings and does the
// screen/world arithmetic for the screen size in Screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		[SerializeField] bool m_Orthographic;
		[SerializeField] float orthographic_size = 5f;
		[SerializeField] float field_of_view = 60f;
		[SerializeField] float near_clip_plane = 0.3f;
		[SerializeField] int m_CullingMask = -1;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType(typeof(Camera)))
					if (c.enabled && c.CompareTag("MainCamera"))
						return c;
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				var list = new List<Camera>();
				foreach (Camera c in Object.FindObjectsOfType(typeof(Camera)))
					if (c.enabled)
						list.Add(c);
				return list.ToArray();
			}
		}

		public bool orthographic { get => m_Orthographic; set => m_Orthographic = value; }
		public float orthographicSize { get => orthographic_size; set => orthographic_size = value; }
		public float fieldOfView { get => field_of_view; set => field_of_view = value; }
		public float nearClipPlane { get => near_clip_plane; set => near_clip_plane = value; }
		public int cullingMask { get => m_CullingMask; set => m_CullingMask = value; }
		public RenderTexture targetTexture { get; set; }

		public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
		public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
		public float aspect => pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight;

		/// <summary>Half the view's height at `distance` in front of the camera.</summary>
		float HalfHeight(float distance) =>
			m_Orthographic ? orthographic_size : distance * (float)System.Math.Tan(field_of_view * 0.5f * Mathf.Deg2Rad);

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float half = HalfHeight(position.z);
			float sx = (position.x / pixelWidth * 2f - 1f) * half * aspect;
			float sy = (position.y / pixelHeight * 2f - 1f) * half;
			return transform.TransformPoint(new Vector3(sx, sy, position.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var local = transform.InverseTransformPoint(position);
			float half = HalfHeight(local.z);
			if (half == 0f)
				return new Vector3(pixelWidth * 0.5f, pixelHeight * 0.5f, local.z);
			float x = (local.x / (half * aspect) + 1f) * 0.5f * pixelWidth;
			float y = (local.y / half + 1f) * 0.5f * pixelHeight;
			return new Vector3(x, y, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			if (m_Orthographic)
			{
				var origin = ScreenToWorldPoint(new Vector3(position.x, position.y, near_clip_plane));
				return new Ray(origin, transform.forward);
			}
			// In this stub the perspective ray starts at the camera's position; Unity starts it on
			// the near plane.
			var near = ScreenToWorldPoint(new Vector3(position.x, position.y, near_clip_plane));
			var eye = transform.position;
			return new Ray(eye, near - eye);
		}

		/// <summary>
		/// This stub draws nothing, unlike Unity, which renders the camera once.
		/// </summary>
		public void Render() { }
	}
}
