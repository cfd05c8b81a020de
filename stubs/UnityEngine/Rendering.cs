// Stand-in for the Unity engine (UnityEngine): rendering and audio objects (Shader, Material,
// Texture, Texture2D, Sprite, Renderer, Light, AudioClip, AudioSource, Animator). Nothing is drawn
// or played: each keeps the state it is given.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		Shader() { }

		public static Shader Find(string name)
		{
			// Any name gives a shader here, created on first use and cached by name. Unity's
			// Shader.Find returns null for a shader it does not have.
			if (!shaders.TryGetValue(name, out Shader shader)) shaders[name] = shader = new Shader { name = name };
			return shader;
		}
	}

	/// <summary>Named properties (missing: 0, clear, null) and keywords.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly HashSet<string> keywords = new HashSet<string>();
		public Shader shader;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = Vector2.one;

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
			keywords = new HashSet<string>(source.keywords);
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : default(Color); }
		public void SetColor(string name, Color value) { colors[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float f) ? f : 0; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public Texture GetTexture(string name) { return textures.TryGetValue(name, out Texture t) ? t : null; }
		public void SetTexture(string name, Texture value) { textures[name] = value; }
		public void EnableKeyword(string keyword) { keywords.Add(keyword); }
		public void DisableKeyword(string keyword) { keywords.Remove(keyword); }
		public bool IsKeywordEnabled(string keyword) { return keywords.Contains(keyword); }
	}

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public enum TextureWrapMode { Repeat, Clamp }

	public class Texture : Object
	{
		public TextureWrapMode wrapMode;
	}

	/// <summary>Keeps the image bytes it is given (no decoding).</summary>
	public class Texture2D : Texture
	{
		byte[] image = new byte[0];

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { }

		public bool LoadImage(byte[] data)
		{
			// Always succeeds and keeps the bytes as they are. Unity decodes the image, resizes
			// the texture and returns false for data it cannot decode.
			image = (byte[])data.Clone();
			return true;
		}

		/// <summary>
		/// Returns the bytes last given to LoadImage, or an empty array if none were given. Unity
		/// encodes the texture's pixels.
		/// </summary>
		public byte[] EncodeToPNG() { return (byte[])image.Clone(); }

		// Nothing to upload.
		public void Apply() { }
	}

	public sealed class Sprite : Object { }

	public sealed class AudioClip : Object { }

	public class Renderer : Component
	{
		public Material sharedMaterial;
		bool ownsMaterial;

		/// <summary>As in Unity, the first read gives this renderer its own copy, named "... (Instance)".</summary>
		public Material material
		{
			get
			{
				if (!ownsMaterial && sharedMaterial != null) sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
				ownsMaterial = true;
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownsMaterial = true; }
		}
	}

	public enum LightType { Spot, Directional, Point, Area }

	public sealed class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public float intensity = 1;
		public Color color = Color.white;
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public float volume = 1;
		bool playing;

		public bool isPlaying { get { return playing; } }
		/// <summary>
		/// Nothing plays, so isPlaying stays true until Stop. In Unity it turns false once a clip
		/// that does not loop has ended.
		/// </summary>
		public void Play() { playing = clip != null; }
		public void Stop() { playing = false; }
	}

	/// <summary>Records what it is told: the triggers set, in order, and the bools.</summary>
	public sealed class Animator : Behaviour
	{
		[NonSerialized] public List<string> triggers = new List<string>();
		[NonSerialized] public Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetTrigger(string name) { triggers.Add(name); }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
	}
}
