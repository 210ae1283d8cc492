// Stand-in for Unity's Renderer, Material, Shader, Texture, TextMesh and Font: they hold their state and draw nothing (engine stand-in).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		internal Material mShared;
		internal bool bInstanced;
		internal bool bEnabled = true;
		public bool enabled { get { return bEnabled; } set { bEnabled = value; } }
		public int sortingOrder;
		public string sortingLayerName = "Default";

		public Material material
		{
			get
			{
				if (mShared == null) { mShared = new Material((Shader)null); bInstanced = true; }
				if (!bInstanced) { mShared = new Material(mShared); bInstanced = true; }
				return mShared;
			}
			set { mShared = value; bInstanced = true; }
		}
		/// <summary>
		/// Centred on the transform's position, with its world scale as the size, ignoring rotation
		/// and any mesh, unlike Unity, which bounds the rendered mesh in world space.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		// In the view of an enabled camera (its bounds overlap the camera's viewport, in front of it).
		public bool isVisible
		{
			get
			{
				if (!bEnabled || !gameObject.activeInHierarchy) return false;
				Bounds b = bounds;
				foreach (GameObject go in Engine.lObjects)
				{
					Camera cam = go.activeInHierarchy ? go.GetComponent<Camera>() : null;
					if (cam == null || !cam.enabled) continue;
					Vector3 lo = cam.WorldToViewportPoint(b.min), hi = cam.WorldToViewportPoint(b.max);
					if (Mathf.Max(lo.z, hi.z) > 0f && Mathf.Min(lo.x, hi.x) <= 1f && Mathf.Max(lo.x, hi.x) >= 0f
						&& Mathf.Min(lo.y, hi.y) <= 1f && Mathf.Max(lo.y, hi.y) >= 0f) return true;
				}
				return false;
			}
		}
		internal override void OnCloned() { bInstanced = false; }
	}

	public class MeshRenderer : Renderer { }

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		Dictionary<string, object> dProps = new Dictionary<string, object>();
		public Shader shader;
		public int renderQueue = 2000;

		public Material(Shader shader) { this.shader = shader; name = "Default-Material"; SetColor("_Color", Color.white); }
		public Material(Material source)
		{
			shader = source.shader; renderQueue = source.renderQueue;
			dProps = new Dictionary<string, object>(source.dProps);
			name = source.name + " (Instance)";
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetColor(string propertyName, Color color) { dProps[propertyName] = color; }
		public Color GetColor(string propertyName) { return dProps.TryGetValue(propertyName, out object v) && v is Color c ? c : new Color(0f, 0f, 0f, 0f); }
		public void SetFloat(string propertyName, float value) { dProps[propertyName] = value; }
		public float GetFloat(string propertyName) { return dProps.TryGetValue(propertyName, out object v) && v is float f ? f : 0f; }
		public void SetTexture(string propertyName, Texture texture) { dProps[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { return dProps.TryGetValue(propertyName, out object v) ? v as Texture : null; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { dProps[propertyName + "_Offset"] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { return dProps.TryGetValue(propertyName + "_Offset", out object v) ? (Vector2)v : Vector2.zero; }
	}

	public class Texture : Object
	{
		internal int iWidth = 2;
		public int width { get { return iWidth; } set { iWidth = value; } }
	}

	public class Texture2D : Texture
	{
		/// <summary>
		/// The height is dropped here and only the width is kept, whereas Unity's Texture2D keeps
		/// both.
		/// </summary>
		public Texture2D(int width, int height) { iWidth = width; }
		// Reads a PNG's width from its header; draws nothing.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0) return false;
			if (data.Length > 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
			{
				iWidth = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			}
			// Any non-empty bytes count as loaded here, even if they are not an image, while
			// Unity's LoadImage returns false for data it cannot decode.
			return true;
		}
	}

	public class TextMesh : Component
	{
		string sText = "";
		public string text { get { return sText; } set { sText = value ?? ""; } }
		public Color color = Color.white;
		public float characterSize = 1f;
		public int fontSize;
	}
}
