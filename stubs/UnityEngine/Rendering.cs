// Stand-in for the Unity engine: renderers, materials, shaders, textures, cameras, lights, particles and audio.
// Plain: they hold what is set; nothing is drawn or sounded.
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
		public Material material { get { return Mats.Length > 0 ? Mats[0] : null; } set { if (Mats.Length == 0) m_materials = new Material[1]; m_materials[0] = value; } }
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

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float range = 10f;
	}

	public class ParticleSystem : Component
	{
		internal bool m_playing;
		public float startSize = 1f;
		public float emissionRate = 10f;
		public void Play() { Play(true); }
		public void Play(bool withChildren) { m_playing = true; if (withChildren) foreach (ParticleSystem p in Children()) p.Play(false); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { m_playing = false; if (withChildren) foreach (ParticleSystem p in Children()) p.Stop(false); }
		IEnumerable<ParticleSystem> Children()
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (!ReferenceEquals(p, this)) yield return p;
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
		public int samples;
		public int channels = 1;
	}

	public class AudioSource : Behaviour
	{
		internal bool m_playing;
		internal double m_started;
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public float pan;
		public int priority = 128;
		public float time { get { return m_playing ? (float)(World.s_time - m_started) : 0f; } set { m_started = World.s_time - value; } }
		public void Play() { m_playing = true; m_started = World.s_time; }
		public void Play(ulong delay) { Play(); }
		public void Stop() { m_playing = false; }
		public void Pause() { m_playing = false; }
	}
}

namespace UnityEngine
{
	public enum TextAnchor { MiddleCenter = 4, LowerLeft = 6 }
}
