// Stand-in for UnityEngine.Camera: keeps the settings it is given (nothing is drawn; Render does nothing) and does
// the coordinate conversions between screen pixels, viewport (0..1) and world space from the camera's position and
// rotation (looking along its +Z). Every camera the game makes is orthographic, so the conversions are orthographic
// ones. Camera.main is the first enabled camera.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		float m_aspect = -1f;

		public Camera()
		{
			nearClipPlane = 0.3f;
			orthographicSize = 5f;
			cullingMask = -1;
			rect = new Rect(0f, 0f, 1f, 1f);
		}

		public bool orthographic { get; set; }
		public float orthographicSize { get; set; }
		public float nearClipPlane { get; set; }
		public float farClipPlane { get; set; }
		public float depth { get; set; }
		public int cullingMask { get; set; }
		public CameraClearFlags clearFlags { get; set; }
		public Color backgroundColor { get; set; }
		public Rect rect { get; set; }
		public RenderTexture targetTexture { get; set; }

		// Unity 4's old name of the far clip plane.
		public float far
		{
			get { return farClipPlane; }
			set { farClipPlane = value; }
		}

		// Width over height of the pixel rect unless set.
		public float aspect
		{
			get { return m_aspect > 0f ? m_aspect : pixelRect.width / pixelRect.height; }
			set { m_aspect = value; }
		}

		public Rect pixelRect
		{
			get
			{
				float w = targetTexture != null ? targetTexture.width : Screen.width;
				float h = targetTexture != null ? targetTexture.height : Screen.height;
				return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h);
			}
		}

		public static Camera main
		{
			get
			{
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
				{
					if (((Camera)o).enabled)
					{
						return (Camera)o;
					}
				}
				return null;
			}
		}

		public void Render()
		{
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = orthographicSize;
			Vector3 local = new Vector3((v.x - 0.5f) * 2f * h * aspect, (v.y - 0.5f) * 2f * h, v.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = orthographicSize;
			return new Vector3(local.x / (2f * h * aspect) + 0.5f, local.y / (2f * h) + 0.5f, local.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 v)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			return ViewportToScreenPoint(WorldToViewportPoint(p));
		}

		// From the near plane, along the view direction.
		public Ray ViewportPointToRay(Vector3 v)
		{
			Vector3 origin = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			return new Ray(origin, transform.rotation * Vector3.forward);
		}
	}
}
