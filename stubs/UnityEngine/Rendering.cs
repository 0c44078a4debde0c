// Stand-in for UnityEngine.Camera, Canvas, Renderer, SpriteRenderer, TrailRenderer, Sprite, Material, Collider, Collider2D and EdgeCollider2D (Unity engine; not available here): plain values; the camera maps screen and world orthographically.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// The first active, enabled camera.
		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.components)
					if (c is Camera cam && !cam.destroyed && cam.enabled && cam.go.activeInHierarchy) return cam;
				return null;
			}
		}

		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public float aspect { get { return rect.width * Screen.width / (rect.height * Screen.height); } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Rect r = rect;
			Vector3 c = transform.position;
			float nx = (p.x - r.x * Screen.width) / (r.width * Screen.width) * 2 - 1;
			float ny = (p.y - r.y * Screen.height) / (r.height * Screen.height) * 2 - 1;
			return new Vector3(c.x + nx * orthographicSize * aspect, c.y + ny * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Rect r = rect;
			Vector3 c = transform.position;
			float nx = (p.x - c.x) / (orthographicSize * aspect), ny = (p.y - c.y) / orthographicSize;
			return new Vector3(r.x * Screen.width + (nx + 1) / 2 * r.width * Screen.width, r.y * Screen.height + (ny + 1) / 2 * r.height * Screen.height, p.z - c.z);
		}
	}

	public class Canvas : Behaviour { }

	public class Renderer : Component
	{
		Material[] list;

		public bool enabled { get; set; } = true;
		public Material[] materials { get { return list ?? (list = new[] { new Material() }); } }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
	}

	public class Sprite : Object
	{
		// Host: a blank sprite with this name.
		public Sprite(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public int renderQueue { get; set; } = 3000;
	}

	// A box: center and size in the object's space, scaled by its lossyScale.
	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public bool enabled { get; set; } = true;

		internal bool Overlaps(Collider other)
		{
			Vector3 a = Center(), b = other.Center(), ha = Half(), hb = other.Half();
			return Mathf.Abs(a.x - b.x) < ha.x + hb.x && Mathf.Abs(a.y - b.y) < ha.y + hb.y;
		}

		Vector3 Center() { return transform.position + Vector3.Scale(transform.lossyScale, center); }

		Vector3 Half()
		{
			Vector3 s = Vector3.Scale(transform.lossyScale, size);
			return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)) * 0.5f;
		}
	}

	public class Collider2D : Behaviour { }

	public class EdgeCollider2D : Collider2D
	{
		public Vector2[] points { get; set; } = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };
	}
}
