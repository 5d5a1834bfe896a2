// Stand-in for Unity's rendering, animation and camera types (engine not rebuilt): they hold the values set on them; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
		public static int PropertyToID(string name)
		{
			if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1;
			return id;
		}
	}

	/// <summary>Keeps shader properties by id; color is "_Color" and mainTexture "_MainTex", as in Unity.</summary>
	public class Material : Object
	{
		readonly Dictionary<int, object> props = new Dictionary<int, object>();

		/// <summary>
		/// The shader is ignored and not kept, while Unity stores it as the material's shader.
		/// </summary>
		public Material(Shader shader) { }
		public Material(Material source) { props = new Dictionary<int, object>(source.props); name = source.name; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return props.TryGetValue(Shader.PropertyToID("_MainTex"), out var t) ? (Texture)t : null; } set { props[Shader.PropertyToID("_MainTex")] = value; } }

		public Color GetColor(string name) { return props.TryGetValue(Shader.PropertyToID(name), out var c) ? (Color)c : Color.white; }
		public void SetColor(string name, Color value) { SetColor(Shader.PropertyToID(name), value); }
		public void SetColor(int nameID, Color value) { props[nameID] = value; }
		public void SetFloat(int nameID, float value) { props[nameID] = value; }
		public void SetTextureOffset(string name, Vector2 value) { props[Shader.PropertyToID(name + "_ST")] = value; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Rect rect { get; private set; }
		/// <summary>
		/// Only the rect is kept; texture and pivot are ignored, while Unity's sprite holds both.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { rect = rect }; }
	}

	public class Mesh : Object { }

	public class Font : Object
	{
		/// <summary>
		/// size is ignored here, while Unity uses it as the generated font's default character
		/// size.
		/// </summary>
		public static Font CreateDynamicFontFromOSFont(string fontname, int size) { return new Font { name = fontname }; }
	}

	public enum TextAnchor { MiddleCenter = 4 }

	public class Renderer : Component
	{
		bool ownMaterial;
		public Material sharedMaterial { get; set; }
		/// <summary>The first read gives this renderer its own copy of the shared material, as in Unity.</summary>
		public Material material
		{
			get
			{
				if (!ownMaterial) { sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null); ownMaterial = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[0];
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;

		public int numPositions { get { return points.Length; } set { System.Array.Resize(ref points, value); } }
		public void SetVertexCount(int count) { numPositions = count; }
		public void SetPosition(int index, Vector3 position) { points[index] = position; }
		public Vector3 GetPosition(int index) { return points[index]; }
		public void SetPositions(Vector3[] positions) { for (int i = 0; i < positions.Length && i < points.Length; i++) points[i] = positions[i]; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class TrailRenderer : Renderer
	{
		/// <summary>
		/// This body is empty and no trail points are kept, while Unity's Clear removes the trail's
		/// points.
		/// </summary>
		public void Clear() { }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; } = true;
		public void Stop() { isPlaying = false; }
	}

	public enum WrapMode { Once = 1 }

	public class AnimationClip : Object
	{
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public class AnimationCurve { }

	public class AnimationState
	{
		public float speed { get; set; } = 1f;
	}

	/// <summary>Plays clips by name: remembers the last one asked for and each clip's state.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing { get; private set; }

		/// <summary>
		/// An unknown name gets a new state, while Unity returns null when no clip has that name.
		/// </summary>
		public AnimationState this[string name] { get { if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState(); return s; } }
		/// <summary>
		/// This always returns true, even with no clip of that name, where Unity returns false.
		/// </summary>
		public bool Play(string animation) { playing = animation; return true; }
	}

	/// <summary>Keeps the parameters set on it; a trigger stays set (true) until the graph would use it.</summary>
	public class Animator : Behaviour
	{
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
	}

	public class Camera : Behaviour
	{
		float? aspectSet;

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (var c in FindObjectsOfType<Camera>()) if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		public float fieldOfView { get; set; } = 60f;
		public float aspect { get { return aspectSet ?? (float)Screen.width / Screen.height; } set { aspectSet = value; } }

		/// <summary>Plain perspective: x, y in 0..1 across the view, z = distance in front of the camera.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * local.z;
			return new Vector3(0.5f + local.x / (2f * halfHeight * aspect), 0.5f + local.y / (2f * halfHeight), local.z);
		}
	}
}
