// Stand-in for the Unity engine's drawing and animation components (UnityEngine): cameras with
// their projection, legacy GUITexture placement and hit tests, renderers and materials, TextMesh,
// meshes, lights, particles, and Animation/Animator timed by their clips. What is drawn is kept as
// state for the host to read; no pixels are made.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum TransparencySortMode { Default = 0, Perspective = 1, Orthographic = 2 }

	/// <summary>A perspective camera placed by its transform, with a viewport rect on the screen.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float depth;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor;
		public TransparencySortMode transparencySortMode;

		Rect PixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		float TanHalf { get { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }

		/// <summary>The camera-space direction (z forward) through a screen point.</summary>
		Vector3 LocalDirection(Vector3 screen)
		{
			Rect p = PixelRect;
			float nx = (screen.x - p.x) / p.width * 2f - 1f;
			float ny = (screen.y - p.y) / p.height * 2f - 1f;
			return new Vector3(nx * TanHalf * p.width / p.height, ny * TanHalf, 1f);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 dir = transform.rotation * LocalDirection(position);
			Ray ray = new Ray(transform.position, dir);
			ray.origin = ray.GetPoint(nearClipPlane / Vector3.Dot(ray.direction, transform.rotation * new Vector3(0f, 0f, 1f)));
			return ray;
		}

		/// <summary>Screen x, y in pixels and z the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = transform.rotation.inverse * (position - transform.position);
			Rect p = PixelRect;
			float aspect = p.width / p.height;
			float nx = l.z != 0f ? l.x / (l.z * TanHalf * aspect) : 0f;
			float ny = l.z != 0f ? l.y / (l.z * TanHalf) : 0f;
			return new Vector3(p.x + (nx + 1f) * 0.5f * p.width, p.y + (ny + 1f) * 0.5f * p.height, l.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * (LocalDirection(position) * position.z);
		}
	}

	public class GUILayer : Behaviour { }

	public class GUIElement : Behaviour { }

	/// <summary>Legacy GUI: placed at its transform's viewport position, sized by its scale and pixelInset.</summary>
	public class GUITexture : GUIElement
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public Texture texture;

		/// <summary>The screen rect in pixels, as Unity's legacy GUI places the texture.</summary>
		public Rect GetScreenRect()
		{
			Vector3 pos = transform.position;
			Vector3 scl = transform.localScale;
			float w = Screen.width, h = Screen.height;
			return new Rect(pos.x * w - scl.x * w * 0.5f + pixelInset.x, pos.y * h - scl.y * h * 0.5f + pixelInset.y,
				scl.x * w + pixelInset.width, scl.y * h + pixelInset.height);
		}

		public bool HitTest(Vector3 screenPosition)
		{
			Rect r = GetScreenRect();
			float x0 = Math.Min(r.x, r.x + r.width), x1 = Math.Max(r.x, r.x + r.width);
			float y0 = Math.Min(r.y, r.y + r.height), y1 = Math.Max(r.y, r.y + r.height);
			return screenPosition.x >= x0 && screenPosition.x <= x1 && screenPosition.y >= y0 && screenPosition.y <= y1;
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader here, whether or not such a shader exists. This is unlike
		/// Unity, whose Shader.Find returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		internal int m_Width, m_Height;
		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }
	}

	public class Texture2D : Texture
	{
		byte[] m_Png;
		public Texture2D(int width, int height) { m_Width = width; m_Height = height; }

		/// <summary>A texture from a PNG file's bytes: its size from the header; null if not a PNG.</summary>
		internal static Texture2D FromPng(byte[] png)
		{
			if (png.Length < 24 || png[1] != 'P' || png[2] != 'N' || png[3] != 'G') return null;
			Texture2D t = new Texture2D(BigEndian(png, 16), BigEndian(png, 20));
			t.m_Png = png;
			return t;
		}
		static int BigEndian(byte[] b, int o) { return (b[o] << 24) | (b[o + 1] << 16) | (b[o + 2] << 8) | b[o + 3]; }

		/// <summary>The texture as a PNG: the file it was read from, or a blank white image of its size.</summary>
		public byte[] EncodeToPNG()
		{
			if (m_Png != null) return (byte[])m_Png.Clone();
			MemoryStream raw = new MemoryStream();
			for (int y = 0; y < m_Height; y++) {
				raw.WriteByte(0);
				for (int x = 0; x < m_Width * 4; x++) raw.WriteByte(255);
			}
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			PutBigEndian(ihdr, 0, m_Width); PutBigEndian(ihdr, 4, m_Height);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void PutBigEndian(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			PutBigEndian(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++) {
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] c = new byte[4];
			PutBigEndian(c, 0, (int)~crc);
			s.Write(c, 0, 4);
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
		public Vector2 mainTextureOffset;
		internal Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
		public Material() { }
		internal Material(Material source)
		{
			name = source.name;
			color = source.color;
			shader = source.shader;
			mainTextureOffset = source.mainTextureOffset;
			m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
		}
		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			if (propertyName == "_MainTex") mainTextureOffset = offset;
			m_Offsets[propertyName] = offset;
		}
	}

	/// <summary>A renderer shares its materials until the game reads material/materials, which gives it copies.</summary>
	public class Renderer : Component
	{
		bool m_Enabled = true;
		internal Material[] sharedMaterials = new Material[] { new Material() };
		bool m_OwnMaterials;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool castShadows = true;
		public bool receiveShadows = true;

		public Material[] materials
		{
			get {
				if (!m_OwnMaterials) {
					Material[] own = new Material[sharedMaterials.Length];
					for (int i = 0; i < own.Length; i++) own[i] = sharedMaterials[i] == null ? null : new Material(sharedMaterials[i]) { name = sharedMaterials[i].name + " (Instance)" };
					sharedMaterials = own;
					m_OwnMaterials = true;
				}
				return sharedMaterials;
			}
			set { sharedMaterials = value; m_OwnMaterials = true; }
		}
		public Material material
		{
			get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
			set {
				if (sharedMaterials.Length == 0) sharedMaterials = new Material[1];
				sharedMaterials[0] = value;
			}
		}
		internal override void CopyFrom(Component original)
		{
			sharedMaterials = (Material[])sharedMaterials.Clone();
			m_OwnMaterials = false;
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class LineRenderer : Renderer { }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Font : Object
	{
		public Material material;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public TextAnchor anchor;
		public Font font;
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		internal Vector3 min { get { return center - size * 0.5f; } }
		internal Vector3 max { get { return center + size * 0.5f; } }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		List<int[]> m_Triangles = new List<int[]> { new int[0] };
		public Bounds bounds;

		public int subMeshCount { get { return m_Triangles.Count; } }
		public int[] GetTriangles(int submesh) { return (int[])m_Triangles[submesh].Clone(); }
		/// <summary>
		/// In this stub, a submesh index at or past subMeshCount adds empty submeshes up to that
		/// index. Unity instead reports an out-of-bounds submesh error and leaves the mesh
		/// unchanged.
		/// </summary>
		public void SetTriangles(int[] triangles, int submesh)
		{
			while (m_Triangles.Count <= submesh) m_Triangles.Add(new int[0]);
			m_Triangles[submesh] = (int[])triangles.Clone();
		}
		/// <summary>
		/// The body is empty, so this stub never computes normals. Unity recalculates them from the
		/// mesh's triangles and vertices.
		/// </summary>
		public void RecalculateNormals() { }
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 lo = vertices[0], hi = vertices[0];
			foreach (Vector3 v in vertices) {
				lo = new Vector3(Math.Min(lo.x, v.x), Math.Min(lo.y, v.y), Math.Min(lo.z, v.z));
				hi = new Vector3(Math.Max(hi.x, v.x), Math.Max(hi.y, v.y), Math.Max(hi.z, v.z));
			}
			bounds = new Bounds((lo + hi) * 0.5f, hi - lo);
		}
		internal Mesh Copy()
		{
			Mesh m = new Mesh { name = name, vertices = (Vector3[])vertices.Clone(), bounds = bounds };
			m.m_Triangles = new List<int[]>(m_Triangles);
			return m;
		}
	}

	/// <summary>mesh gives this filter its own copy of the shared mesh, as Unity does.</summary>
	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		bool m_Own;
		public Mesh mesh
		{
			get {
				if (!m_Own && sharedMesh != null) { sharedMesh = sharedMesh.Copy(); m_Own = true; }
				return sharedMesh;
			}
			set { sharedMesh = value; m_Own = true; }
		}
		internal override void CopyFrom(Component original) { m_Own = false; }
	}

	public enum LightType { Spot = 0, Directional = 1, Point = 2 }
	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
		public LightType type = LightType.Point;
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
	}

	/// <summary>A particle emitter: a looping one lives on; another dies startLifetime after it entered the scene.</summary>
	public class ParticleSystem : Component
	{
		public bool loop = true;
		public float startLifetime = 1f;
		public float startRotation;
		public float startSize = 1f;
		float m_Born;
		internal override void OnSceneEnter() { m_Born = Time.time; }
		public bool IsAlive() { return loop || Time.time < m_Born + startLifetime; }
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public class AnimationClip : Object
	{
		/// <summary>Seconds the clip plays: the length its curves would give it.</summary>
		public float length = 1f;
		internal WrapMode wrapMode;
	}

	/// <summary>Legacy Animation: named clips, each playing for its length (or for ever when looped).</summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();
		string m_Playing;
		float m_Start;

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) return;
			m_Clips[newName] = clip;
		}
		AnimationClip Get(string name)
		{
			AnimationClip c;
			if (m_Clips.TryGetValue(name, out c)) return c;
			return clip != null && clip.name == name ? clip : null;
		}
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation)
		{
			if (Get(animation) == null) return false;
			m_Playing = animation;
			m_Start = Time.time;
			return true;
		}
		public bool IsPlaying(string name)
		{
			if (m_Playing != name || !enabled) return false;
			AnimationClip c = Get(name);
			WrapMode mode = wrapMode != WrapMode.Default ? wrapMode : c.wrapMode;
			return mode == WrapMode.Loop || Time.time < m_Start + c.length;
		}
		internal override void OnSceneEnter()
		{
			if (clip != null) m_Clips[clip.name] = clip;
			if (playAutomatically) Play();
		}
		internal override void CopyFrom(Component original)
		{
			m_Clips = new Dictionary<string, AnimationClip>(m_Clips);
			m_Playing = null;
		}
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime;
	}

	/// <summary>An Animator in one state of a second's length, counted from when it entered the scene.</summary>
	public class Animator : Behaviour
	{
		float m_Start;
		internal override void OnSceneEnter() { m_Start = Time.time; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { normalizedTime = Time.time - m_Start };
		}
	}
}
