// Stand-in for Unity's rendering components (UnityEngine.Camera, Renderer, MeshRenderer,
// SkinnedMeshRenderer, SpriteRenderer, TrailRenderer, MeshFilter, Light, ParticleSystem) and
// LayerMask. Nothing is drawn: the components keep the values the game sets (materials, meshes,
// colours, lightmap data, emission rate), Camera projects points with a plain
// perspective (or orthographic) projection of the screen size, and a renderer's bounds come from
// its mesh and transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } }

		/// <summary>The first enabled camera on an active object tagged "MainCamera", else the
		/// first enabled camera on an active object, else null.</summary>
		public static Camera main
		{
			get
			{
				Camera any = null;
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (!c.enabled) continue;
					if (c.CompareTag("MainCamera")) return c;
					if (any == null) any = c;
				}
				return any;
			}
		}

		float HalfHeightAt(float depth)
		{
			if (orthographic) return orthographicSize;
			return depth * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		/// <summary>Pixels from the bottom-left corner; z is the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float depth = local.z;
			if (!orthographic && Math.Abs(depth) < 1e-6f) depth = depth < 0 ? -1e-6f : 1e-6f;
			float halfH = HalfHeightAt(depth);
			float ndcX = local.x / (halfH * aspect);
			float ndcY = local.y / halfH;
			return new Vector3((ndcX + 1f) * 0.5f * pixelWidth, (ndcY + 1f) * 0.5f * pixelHeight, local.z);
		}

		/// <summary>The world point at the given pixel and at depth z in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float ndcX = pixelWidth == 0 ? 0f : position.x / pixelWidth * 2f - 1f;
			float ndcY = pixelHeight == 0 ? 0f : position.y / pixelHeight * 2f - 1f;
			float halfH = HalfHeightAt(position.z);
			Vector3 local = new Vector3(ndcX * halfH * aspect, ndcY * halfH, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(pixelWidth == 0 ? 0f : position.x / pixelWidth, pixelHeight == 0 ? 0f : position.y / pixelHeight, position.z);
		}
	}

	public class Renderer : Component
	{
		Material[] shared = new Material[0];
		bool instanced;

		/// <summary>Baked lightmap slot; -1 is none.</summary>
		public int lightmapIndex { get; set; } = -1;
		/// <summary>Scale (x, y) and offset (z, w) of the object in its lightmap.</summary>
		public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);

		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set { SetMaterials(new[] { value }); }
		}
		public Material[] sharedMaterials
		{
			get { return (Material[])shared.Clone(); }
			set { SetMaterials(value); }
		}

		/// <summary>This renderer's own copy of its material: the shared one is copied on first use,
		/// as Unity does, so changing it touches no other renderer.</summary>
		public Material material
		{
			get { Instance(); return sharedMaterial; }
			set { SetMaterials(new[] { value }); }
		}
		public Material[] materials
		{
			get { Instance(); return sharedMaterials; }
			set { SetMaterials(value); }
		}

		void SetMaterials(Material[] value)
		{
			shared = value == null ? new Material[0] : (Material[])value.Clone();
			instanced = false;
		}

		void Instance()
		{
			if (instanced) return;
			if (shared.Length == 0) shared = new Material[] { null };
			for (int i = 0; i < shared.Length; i++)
			{
				Material s = shared[i];
				shared[i] = s == null ? new Material { name = "Default-Material (Instance)" }
					: new Material(s) { name = s.name + " (Instance)" };
			}
			instanced = true;
		}

		internal override Object ShallowCopy()
		{
			Renderer copy = (Renderer)base.ShallowCopy();
			copy.shared = (Material[])shared.Clone();
			copy.instanced = false;
			return copy;
		}

		internal virtual Mesh BoundsMesh() { return null; }

		/// <summary>World-space box around the mesh (its bounds carried through the transform).</summary>
		public Bounds bounds
		{
			get
			{
				Transform t = transform;
				Mesh m = BoundsMesh();
				if (m == null || t == null) return new Bounds(t == null ? Vector3.zero : t.position, Vector3.zero);
				Bounds b = m.bounds;
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
				Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = b.center + new Vector3((i & 1) == 0 ? -b.extents.x : b.extents.x,
						(i & 2) == 0 ? -b.extents.y : b.extents.y, (i & 4) == 0 ? -b.extents.z : b.extents.z);
					Vector3 w = t.TransformPoint(corner);
					min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
					max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}
	}

	public class MeshRenderer : Renderer
	{
		internal override Mesh BoundsMesh()
		{
			MeshFilter f = gameObject == null ? null : gameObject.GetComponent<MeshFilter>();
			return f == null ? null : f.sharedMesh;
		}
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		internal override Mesh BoundsMesh() { return sharedMesh; }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
	}

	public class TrailRenderer : Renderer { }

	/// <summary>Holds the mesh a MeshRenderer draws. <c>mesh</c> and <c>sharedMesh</c> are the same
	/// reference here (Unity would copy the mesh on the first read of <c>mesh</c>).</summary>
	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Light : Behaviour { }

	/// <summary>Effects are not simulated: the system keeps its emission rate.</summary>
	public class ParticleSystem : Component
	{
		internal MinMaxCurve emissionRate = new MinMaxCurve(10f);

		public void Play() { }

		public EmissionModule emission { get { return new EmissionModule(this); } }

		/// <summary>A view onto the system's emission settings; setting its values changes the system.</summary>
		public struct EmissionModule
		{
			readonly ParticleSystem system;
			internal EmissionModule(ParticleSystem system) { this.system = system; }
			/// <summary>Particles emitted per second.</summary>
			public MinMaxCurve rate { get { return system.emissionRate; } set { system.emissionRate = value; } }
		}

		public struct MinMaxCurve
		{
			public float constantMax;
			public MinMaxCurve(float constant) { constantMax = constant; }
		}
	}

	/// <summary>Layer names. Unity's built-in layers keep their numbers; the project's own layers
	/// (defined in its settings, which are not here) get the free user layers 8..31 in the order
	/// they are first asked for.</summary>
	public struct LayerMask
	{
		static readonly List<string> names = new List<string>
		{
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", ""
		};

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			int i = names.IndexOf(layerName);
			if (i >= 0) return i;
			if (names.Count >= 32) return -1;
			names.Add(layerName);
			return names.Count - 1;
		}
	}
}
