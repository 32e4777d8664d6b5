// Stand-in for Unity's asset types (Texture, Texture2D, Sprite, Material, Mesh, AudioClip, Font):
// blank placeholders that carry the values the game sets on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; } = 1;
		public int height { get; set; } = 1;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; set; } = new Texture2D();
		/// <summary>
		/// Always the whole texture here; in Unity a sprite's rect can be any region of its
		/// texture.
		/// </summary>
		public Rect rect { get { return new Rect(0, 0, texture.width, texture.height); } }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material() { }
		public Material(Material source)
		{
			mainTexture = source.mainTexture;
			color = source.color;
			name = source.name;
			foreach (var p in source.colors) colors[p.Key] = p.Value;
		}
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;
		public void SetColor(string property, Color c) { colors[property] = c; if (property == "_Color") color = c; }
	}

	[Serializable]
	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
	}

	public class Mesh : Object
	{
		public Bounds bounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// One second unless set; Unity's is read-only, from the sound.
		/// </summary>
		public float length { get; set; } = 1f;
	}

	public class Font : Object { }
}
