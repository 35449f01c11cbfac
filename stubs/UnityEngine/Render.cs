// Stand-in for the Unity engine: cameras, renderers, materials, textures, text meshes, colliders, particles.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		/// <summary>
		/// Cameras start orthographic here; a new Unity camera is perspective by default.
		/// </summary>
		public bool orthographic = true;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in StandIn.Runtime.objects)
					if (!go.destroyed && go.tag == "MainCamera")
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null) return c;
					}
				return null;
			}
		}

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		/// <summary>
		/// Always maps orthographically, ignoring the orthographic flag, whereas Unity projects
		/// with perspective when it is false.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3((position.x - c.x + HalfWidth) / (2 * HalfWidth) * Screen.width,
				(position.y - c.y + orthographicSize) / (2 * orthographicSize) * Screen.height, position.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x / Screen.width * 2 - 1) * HalfWidth,
				c.y + (position.y / Screen.height * 2 - 1) * orthographicSize, c.z + position.z);
		}

		/// <summary>Whether the box overlaps the view in x and y.</summary>
		internal bool Sees(Bounds b)
		{
			Vector3 c = transform.position;
			return Math.Abs(b.center.x - c.x) < b.extents.x + HalfWidth && Math.Abs(b.center.y - c.y) < b.extents.y + orthographicSize;
		}
	}

	public class Renderer : Component
	{
		Material shared;
		bool ownMaterial;

		public bool enabled = true;

		/// <summary>This renderer's own copy of its material, made on first use, as Unity does.</summary>
		public Material material
		{
			get
			{
				if (!ownMaterial && shared != null) shared = new Material(shared);
				ownMaterial = true;
				return shared;
			}
			set { shared = value; ownMaterial = true; }
		}
		public Material sharedMaterial { get { return shared; } set { shared = value; ownMaterial = false; } }
		public Bounds bounds { get { return StandIn.Runtime.Box(transform); } }
		/// <summary>
		/// Checks only the main camera's x and y extent at this moment; Unity's isVisible is true
		/// when any camera, the scene view included, rendered the object.
		/// </summary>
		public bool isVisible
		{
			get
			{
				Camera cam = Camera.main;
				return enabled && cam != null && cam.Sees(bounds);
			}
		}

		internal override void OnCloned() { ownMaterial = false; }
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		internal Vector3[] positions = new Vector3[2];
		internal float startWidth = 1, endWidth = 1;
		internal Color startColor = new Color(1, 1, 1), endColor = new Color(1, 1, 1);

		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		internal Material() { name = "Material"; }
		public Material(Material source)
		{
			name = source.name;
			foreach (var pair in source.values) values[pair.Key] = pair.Value;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetColor(string propertyName, Color color) { values[propertyName] = color; }
		public Color GetColor(string propertyName) { object v; return values.TryGetValue(propertyName, out v) && v is Color ? (Color)v : new Color(1, 1, 1, 1); }
		public void SetFloat(string propertyName, float value) { values[propertyName] = value; }
		public float GetFloat(string propertyName) { object v; return values.TryGetValue(propertyName, out v) && v is float ? (float)v : 0; }
		public void SetTexture(string propertyName, Texture texture) { values[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { object v; values.TryGetValue(propertyName, out v); return v as Texture; }
	}

	public class Texture : Object
	{
		internal int w, h;

		public virtual int width { get { return w; } }
		public virtual int height { get { return h; } }
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
		/// <summary>
		/// format and mipmap are ignored: pixels keep full float colour and alpha, whereas Unity
		/// stores the chosen format, so RGB24 loses alpha.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			w = width; h = height;
			pixels = new Color[width * height];
			name = "";
		}

		public Color GetPixel(int x, int y)
		{
			x = Math.Clamp(x, 0, w - 1); y = Math.Clamp(y, 0, h - 1);
			return pixels[y * w + x];
		}
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = color; }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			var block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				Array.Copy(pixels, (y + j) * w + x, block, j * blockWidth, blockWidth);
			return block;
		}
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, pixels.Length); }
		/// <summary>
		/// Empty body: Unity's Apply uploads changed pixels to the graphics card, which this stub
		/// does not have.
		/// </summary>
		public void Apply() { }

		/// <summary>There is no renderer, so the screen reads as blank (opaque black) pixels, put at (destX, destY).</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, new Color(0, 0, 0));
		}

		/// <summary>A real PNG (8-bit RGBA, rows from the top, as PNG wants).</summary>
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = h - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < w; x++)
				{
					Color c = pixels[y * w + x];
					foreach (float f in new[] { c.r, c.g, c.b, c.a }) raw.WriteByte((byte)Math.Round(Math.Clamp(f, 0, 1) * 255));
				}
			}
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new MemoryStream();
			WriteInt(header, (uint)w); WriteInt(header, (uint)h);
			header.Write(new byte[] { 8, 6, 0, 0, 0 });
			Chunk(png, "IHDR", header.ToArray());
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteInt(Stream s, uint v) { s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }); }

		static void Chunk(Stream s, string type, byte[] data)
		{
			WriteInt(s, (uint)data.Length);
			byte[] typeBytes = System.Text.Encoding.ASCII.GetBytes(type);
			s.Write(typeBytes); s.Write(data);
			uint crc = 0xFFFFFFFF;
			foreach (byte[] part in new[] { typeBytes, data })
				foreach (byte b in part)
				{
					crc ^= b;
					for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			WriteInt(s, ~crc);
		}
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>BoxCollider's centre, in the object's own (scaled) units.</summary>
		public Vector3 center;
		public Bounds bounds
		{
			get
			{
				Bounds b = StandIn.Runtime.Box(transform);
				b.center += Vector3.Scale(transform.lossyScale, center);
				return b;
			}
		}
	}

	/// <summary>Counts the particles it is asked to emit.</summary>
	public class ParticleEmitter : Component
	{
		int count;

		public bool emit = true;
		public int particleCount { get { return count; } }
		public void Emit(int count) { this.count += count; }
		public void Emit() { count++; }
	}
}
