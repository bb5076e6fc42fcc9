// A stand-in for the Unity engine: meshes, materials and textures kept as data; nothing is drawn.
using System;
using BigGustave;

namespace UnityEngine {
	public class Mesh : Object {
		Vector3[] verticesKept = new Vector3[0];
		int[] trianglesKept = new int[0];
		Vector2[] uvKept = new Vector2[0];
		Vector4[] tangentsKept = new Vector4[0];

		// Reading gives a copy.
		public Vector3[] vertices { get { return (Vector3[]) verticesKept.Clone(); } set { verticesKept = value; } }
		public int[] triangles { get { return (int[]) trianglesKept.Clone(); } set { trianglesKept = value; } }
		public Vector2[] uv { get { return (Vector2[]) uvKept.Clone(); } set { uvKept = value; } }
		public Vector4[] tangents { get { return (Vector4[]) tangentsKept.Clone(); } set { tangentsKept = value; } }

		public void Clear() {
			verticesKept = new Vector3[0];
			trianglesKept = new int[0];
			uvKept = new Vector2[0];
			tangentsKept = new Vector4[0];
		}

		/// <summary>
		/// Does nothing in this stub; Unity computes normals from the triangles.
		/// </summary>
		public void RecalculateNormals() {
		}

		public void Optimize() {
		}
	}

	public class MeshFilter : Component {
		Mesh kept;

		public Mesh mesh { get { return kept ?? (kept = new Mesh()); } }
	}

	public class MeshRenderer : Component {
		public Material material;
	}

	public class Shader : Object {
		public static Shader Find(string name) {
			// Gives a shader for any name in this stub; Unity gives null when none is found.
			return new Shader { name = name };
		}
	}

	public class Material : Object {
		public Texture2D mainTexture;

		/// <summary>
		/// The shader is ignored here; in Unity it decides how the material draws.
		/// </summary>
		public Material(Shader shader) {
		}
	}

	public enum TextureFormat { RGBA32 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }

	public class Texture2D : Object {
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
		byte[] rgba;

		public Texture2D(int width, int height, TextureFormat format, bool mipChain) {
			this.width = width;
			this.height = height;
			rgba = new byte[width * height * 4];
		}

		public int width { get; }
		public int height { get; }

		// Stored as RGBA32 does: a byte a channel, so each is clamped to 0..1.
		public void SetPixel(int x, int y, Color color) {
			float[] channels = { color.r, color.g, color.b, color.a };
			for(int i = 0; i < 4; i++) {
				rgba[(y * width + x) * 4 + i] = (byte) Math.Round(Math.Clamp(channels[i], 0, 1) * 255);
			}
		}

		public Color GetPixel(int x, int y) {
			int i = (y * width + x) * 4;
			return new Color(rgba[i] / 255f, rgba[i + 1] / 255f, rgba[i + 2] / 255f, rgba[i + 3] / 255f);
		}

		public void Apply() {
		}

		// Texture rows run bottom to top, PNG rows top to bottom.
		public byte[] EncodeToPNG() {
			PngBuilder png = PngBuilder.Create(width, height, true);
			for(int x = 0; x < width; x++) {
				for(int y = 0; y < height; y++) {
					int i = (y * width + x) * 4;
					png.SetPixel(new Pixel(rgba[i], rgba[i + 1], rgba[i + 2], rgba[i + 3], false), x, height - 1 - y);
				}
			}
			return png.Save();
		}
	}
}
