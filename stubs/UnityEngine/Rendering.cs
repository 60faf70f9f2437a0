// Stand-in for the Unity engine's rendering side: no drawing, only the state the scripts read and write
// (materials, meshes, cameras, fog, quality level, GUI textures).
namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are ignored here, while Unity creates a texture of that size.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);

		public Material(string name) { this.name = name; }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
		}

		/// <summary>
		/// Only "_MainTex" is stored here and other names are ignored, while Unity sets the named
		/// property of the material's shader.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) { if (propertyName == "_MainTex") mainTextureOffset = offset; }

		public void SetTextureScale(string propertyName, Vector2 scale) { if (propertyName == "_MainTex") mainTextureScale = scale; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[1];
		bool ownMaterial;
		internal bool wasVisible;

		// The first read gives this renderer its own copy of its first material.
		public Material material
		{
			get
			{
				if (!ownMaterial && sharedMaterials[0] != null) sharedMaterials[0] = new Material(sharedMaterials[0]);
				ownMaterial = true;
				return sharedMaterials[0];
			}
			set
			{
				sharedMaterials[0] = value;
				ownMaterial = false;
			}
		}

		public bool isVisible { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

		internal override Component Copy()
		{
			var copy = (Renderer)base.Copy();
			copy.sharedMaterials = (Material[])sharedMaterials.Clone();
			copy.ownMaterial = false;
			copy.wasVisible = false;
			return copy;
		}
	}

	public class Mesh : Object
	{
		Color[] meshColors = new Color[0];
		public int vertexCount;

		public Vector3[] vertices { set { vertexCount = value.Length; } }

		// Reads give a copy; an array of the wrong length is refused, as in the engine.
		public Color[] colors
		{
			get { return (Color[])meshColors.Clone(); }
			set
			{
				if (value.Length == vertexCount) meshColors = (Color[])value.Clone();
				else Engine.log("Mesh.colors is too small. The supplied array needs to be the same size as the Mesh.vertices array.");
			}
		}

		internal Mesh Copy() { return (Mesh)MemberwiseClone(); }
	}

	public class MeshFilter : Component
	{
		Mesh sharedMesh;
		bool ownMesh;

		// The first read gives this filter its own copy of the mesh.
		public Mesh mesh
		{
			get
			{
				if (!ownMesh && sharedMesh != null) sharedMesh = sharedMesh.Copy();
				ownMesh = true;
				return sharedMesh;
			}
			set
			{
				sharedMesh = value;
				ownMesh = false;
			}
		}

		internal override Component Copy()
		{
			var copy = (MeshFilter)base.Copy();
			copy.ownMesh = false;
			return copy;
		}
	}

	public class GUITexture : Behaviour
	{
		public Color color = Color.white;
		public Texture texture;
		public Rect pixelInset;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float farClipPlane = 1000;
		public Color backgroundColor;
		public Rect rect = new Rect(0, 0, 1, 1);

		// The first active camera.
		public static Camera main
		{
			get
			{
				// Any enabled camera on an active object qualifies here, while Unity's Camera.main
				// is the first enabled camera tagged MainCamera.
				foreach (var c in Engine.components)
					if (c is Camera camera && camera.enabled && !camera.destroyed && camera.gameObject.activeInHierarchy) return camera;
				return null;
			}
		}

		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }

		public float pixelHeight { get { return pixelRect.height; } }

		public float aspect { get { return pixelRect.width / pixelRect.height; } }
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
		public static float fogStartDistance;
		public static float fogEndDistance = 300;
	}

	public static class QualitySettings
	{
		internal static int level;

		public static int GetQualityLevel() { return level; }

		// Six levels, 0 to 5.
		public static void IncreaseLevel(bool applyExpensiveChanges) { if (level < 5) level++; }
	}
}
