// Stand-in for the Unity engine: renderers, materials, shaders, textures, cameras and particles.
// Plain: they hold what is set; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		internal Dictionary<string, object> m_props = new Dictionary<string, object>();
		internal Material() { }
		public void SetColor(string propertyName, Color c) { if (propertyName == "_Color") color = c; m_props[propertyName] = c; }
		public void SetFloat(string propertyName, float v) { m_props[propertyName] = v; }
	}

	public class Renderer : Component
	{
		internal bool m_enabled = true;
		internal Material[] m_materials;
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public string sortingLayerName = "Default";
		Material[] Mats { get { if (m_materials == null) m_materials = new Material[] { new Material { m_name = name } }; return m_materials; } }
		public Material material { get { return Mats.Length > 0 ? Mats[0] : null; } }
		public Material[] materials { get { return (Material[])Mats.Clone(); } }
		internal override void Cloned() { if (m_materials != null) m_materials = (Material[])m_materials.Clone(); }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }


	// A plain orthographic mapping: the camera's position is the centre of the screen, orthographicSize half its height.
	public class Camera : Behaviour
	{
		public float orthographicSize = 1.6f;
		public float fieldOfView = 60f;
		public Color backgroundColor = Color.black;

		/// <summary>
		/// Both mappings ignore fieldOfView and always map orthographically; Unity uses it for a
		/// perspective camera.
		/// </summary>
		float UnitsPerPixel { get { return orthographicSize * 2f / Screen.height; } }
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			float u = UnitsPerPixel;
			return new Vector3((position.x - p.x) / u + Screen.width / 2f, (position.y - p.y) / u + Screen.height / 2f, position.z - p.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			float u = UnitsPerPixel;
			return new Vector3((position.x - Screen.width / 2f) * u + p.x, (position.y - Screen.height / 2f) * u + p.y, position.z + p.z);
		}
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public float emissionRate = 10f;
		/// <summary>
		/// Play and Stop do nothing here; in Unity they start and stop emission.
		/// </summary>
		public void Play() { }
		public void Stop() { }
	}
}

namespace UnityEngine
{
	public enum TextAnchor { MiddleCenter = 4, LowerLeft = 6 }
}
