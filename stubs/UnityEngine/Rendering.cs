// Part of the stand-in of the Unity engine: the rendering side, recording only: Renderer and its kinds, Material,
// Shader (Find gives a shader of any name), Light, QualitySettings, and the blank asset placeholders Texture,
// Texture2D, Sprite, Font and Mesh.
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; } = 64;
		public virtual int height { get; set; } = 64;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; set; }
		public Rect rect { get; set; }
	}

	public class Font : Object { }
	public class Mesh : Object { }

	public class Shader : Object
	{
		/// <summary>
		/// Unity returns null for a name it has no shader for, so a null check on the result never
		/// fires here.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		readonly System.Collections.Generic.Dictionary<string, object> props = new System.Collections.Generic.Dictionary<string, object>();
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			if (source == null) return;
			name = source.name; shader = source.shader;
			foreach (var kv in source.props) props[kv.Key] = kv.Value;
		}
		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = new Vector2(1f, 1f);
		public void SetColor(string name, Color value) => props[name] = value;
		public Color GetColor(string name) => props.TryGetValue(name, out object v) && v is Color c ? c : Color.white;
		public void SetFloat(string name, float value) => props[name] = value;
		public float GetFloat(string name) => props.TryGetValue(name, out object v) && v is float f ? f : 0f;
		public void SetTexture(string name, Texture value) => props[name] = value;
		/// <summary>
		/// The id is stored under its own key, so GetTexture and HasProperty by name never see it.
		/// In Unity, an id from Shader.PropertyToID names the same property.
		/// </summary>
		public void SetTexture(int nameID, Texture value) => props["#" + nameID] = value;
		public Texture GetTexture(string name) => props.TryGetValue(name, out object v) ? v as Texture : null;
		/// <summary>
		/// This is true only for properties set on this material. Unity asks the shader, so a
		/// property the shader declares counts before any set.
		/// </summary>
		public bool HasProperty(string name) => props.ContainsKey(name);
	}

	public class Renderer : Component
	{
		Material[] shared = new Material[0];
		bool instanced;
		public bool enabled { get; set; } = true;
		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set { shared = new[] { value }; instanced = false; }
		}
		public Material[] sharedMaterials { get { return (Material[])shared.Clone(); } set { shared = value ?? new Material[0]; instanced = false; } }
		// As in Unity, reading material gives this renderer its own copies of its materials.
		public Material material { get { return materials.Length > 0 ? shared[0] : null; } set { sharedMaterial = value; instanced = true; } }
		public Material[] materials
		{
			get {
				if (shared.Length == 0) shared = new[] { new Material((Shader)null) { name = "Default-Material" } };
				if (!instanced) {
					for (int i = 0; i < shared.Length; i++) shared[i] = new Material(shared[i]) { name = (shared[i] != null ? shared[i].name : "") + " (Instance)" };
					instanced = true;
				}
				return (Material[])shared.Clone();
			}
			set { sharedMaterials = value; instanced = true; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public enum LightType { Spot, Directional, Point }

	public class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
		public float intensity { get; set; } = 1f;
		public Color color { get; set; } = Color.white;
		public float range { get; set; } = 10f;
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		static int level = 3;
		static QualitySettings() { EngineHost.Resetting += () => level = 3; }
		public static string[] names { get; } = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		public static int GetQualityLevel() => level;
		public static void SetQualityLevel(int index) => SetQualityLevel(index, true);
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = Mathf.Clamp(index, 0, names.Length - 1);
		public static QualityLevel currentLevel { get { return (QualityLevel)level; } set { level = (int)value; } }
	}
}
