// Stand-in for the Unity engine: the camera's orthographic maths and the components that only
// hold what a renderer would draw (materials, text meshes, UI rects). Nothing is drawn.
namespace UnityEngine {
	public class Material {
		public Color color = new Color(1, 1, 1, 1);
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class TextMesh : Component {
		public string text = string.Empty;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Canvas : Component {
	}

	public class RectTransform : Component {
	}

	/// <summary>
	/// Orthographic camera over a 480×800 pixel screen, orthographicSize 5 (half the view's height
	/// in world units). Camera.main is the first camera made.
	/// </summary>
	public class Camera : Component {
		public float orthographicSize = 5f;
		public int pixelWidth = 480;
		public int pixelHeight = 800;

		public Camera() {
			if (!main) main = this;
		}

		public static Camera main { get; internal set; }

		private float pixels_per_unit { get { return pixelHeight / 2f / orthographicSize; } }

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			var c = transform.position;
			return new Vector3((p.x - pixelWidth / 2f) / pixels_per_unit + c.x, (p.y - pixelHeight / 2f) / pixels_per_unit + c.y, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			var c = transform.position;
			return new Vector3((p.x - c.x) * pixels_per_unit + pixelWidth / 2f, (p.y - c.y) * pixels_per_unit + pixelHeight / 2f, p.z);
		}
	}

	public static class RectTransformUtility {
		/// <summary>
		/// The rect spans its object's position ± half its scale: in world units seen through cam,
		/// or in screen pixels when cam is null (an overlay canvas).
		/// </summary>
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam) {
			var p = cam == null ? new Vector3(screenPoint.x, screenPoint.y, 0) : cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0));
			var centre = rect.transform.position;
			var size = rect.transform.lossyScale;
			return Mathf.Abs(p.x - centre.x) < size.x / 2 && Mathf.Abs(p.y - centre.y) < size.y / 2;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = string.Empty;
	}
}
