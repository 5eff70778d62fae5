// Stands in for Audio Toolkit's AudioController and AudioObject: plain, nothing sounds. AudioController
// components sit in the scenes (with Volume and soundMuted); the static calls go to one controller kept
// across scenes (gone with a reset world), which keeps each sound playing as an AudioObject under it, by
// id, with its volume and whether it is music, ambience or an effect. Music and ambience loop until
// stopped; an effect plays for 1 s on the clock (there is no clip) and its object then goes.
using System.Collections.Generic;
using UnityEngine;

public class AudioObject : MonoBehaviour
{
	private const float EffectLength = 1f;

	public string audioID;
	public string category;
	public float volume;
	private bool paused;
	private float startTime;
	private float endTime;

	internal void Setup(string audioID, string category, float volume, float delay)
	{
		this.audioID = audioID;
		this.category = category;
		this.volume = volume;
		Play(delay);
	}

	internal bool IsPlaying()
	{
		float now = Time.time;
		return !paused && now >= startTime && now < endTime;
	}

	internal bool Finished()
	{
		return !paused && Time.time >= endTime;
	}

	internal void SetPaused(bool value)
	{
		paused = value;
	}

	public void Play(float delay)
	{
		paused = false;
		startTime = Time.time + delay;
		endTime = category == "sfx" ? startTime + EffectLength : float.PositiveInfinity;
	}

	public void Stop()
	{
		paused = false;
		endTime = Mathf.Min(endTime, Time.time);
	}

	// The volume falls to nothing over the time given, then the sound stops.
	public void FadeOut(float fadeOutLength)
	{
		endTime = Mathf.Min(endTime, Time.time + fadeOutLength);
	}

	public void Pause()
	{
		paused = true;
	}
}

public class AudioController : MonoBehaviour
{
	private static AudioController instance;

	public float Volume = 1f;
	public bool soundMuted;

	private readonly List<AudioObject> sounds = new List<AudioObject>();

	private static AudioController Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("AudioController");
				Object.DontDestroyOnLoad(go);
				instance = (AudioController)go.AddComponent(typeof(AudioController));
			}
			return instance;
		}
	}

	private static List<AudioObject> Sounds()
	{
		List<AudioObject> list = Instance.sounds;
		for (int i = list.Count - 1; i >= 0; i--)
		{
			if (list[i] == null || list[i].Finished())
			{
				if (list[i] != null)
				{
					Destroy(list[i].gameObject);
				}
				list.RemoveAt(i);
			}
		}
		return list;
	}

	private static AudioObject Begin(string audioID, string category, float volume, float delay)
	{
		List<AudioObject> list = Sounds();
		GameObject go = new GameObject("AudioObject " + audioID);
		go.transform.parent = Instance.transform;
		AudioObject sound = (AudioObject)go.AddComponent(typeof(AudioObject));
		sound.Setup(audioID, category, volume, delay);
		list.Add(sound);
		return sound;
	}

	private static void StopCategory(string category, float fadeOut)
	{
		foreach (AudioObject sound in Sounds())
		{
			if (sound.category == category)
			{
				sound.FadeOut(fadeOut);
			}
		}
	}

	private static void PauseCategory(string category, bool pause)
	{
		foreach (AudioObject sound in Sounds())
		{
			if (sound.category == category)
			{
				sound.SetPaused(pause);
			}
		}
	}

	public static AudioObject Play(string audioID)
	{
		return Begin(audioID, "sfx", 1f, 0f);
	}

	public static AudioObject Play(string audioID, float volume, float delay, float startTime)
	{
		return Begin(audioID, "sfx", volume, delay);
	}

	// A new music track ends the one playing, as does a new ambience sound.
	public static AudioObject PlayMusic(string audioID)
	{
		return PlayMusic(audioID, 1f, 0f, 0f);
	}

	public static AudioObject PlayMusic(string audioID, float volume)
	{
		return PlayMusic(audioID, volume, 0f, 0f);
	}

	public static AudioObject PlayMusic(string audioID, float volume, float delay, float startTime)
	{
		StopCategory("music", 0f);
		return Begin(audioID, "music", volume, delay);
	}

	public static AudioObject PlayAmbienceSound(string audioID)
	{
		return PlayAmbienceSound(audioID, 1f, 0f, 0f);
	}

	public static AudioObject PlayAmbienceSound(string audioID, float volume)
	{
		return PlayAmbienceSound(audioID, volume, 0f, 0f);
	}

	public static AudioObject PlayAmbienceSound(string audioID, float volume, float delay, float startTime)
	{
		StopCategory("ambience", 0f);
		return Begin(audioID, "ambience", volume, delay);
	}

	public static void StopMusic()
	{
		StopCategory("music", 0f);
	}

	public static void StopMusic(float fadeOut)
	{
		StopCategory("music", fadeOut);
	}

	public static void StopAmbienceSound()
	{
		StopCategory("ambience", 0f);
	}

	public static void StopAmbienceSound(float fadeOut)
	{
		StopCategory("ambience", fadeOut);
	}

	public static void PauseAmbienceSound(float fadeOut)
	{
		PauseCategory("ambience", true);
	}

	public static void UnpauseAmbienceSound(float fadeIn)
	{
		PauseCategory("ambience", false);
	}

	public static bool IsPlaying(string audioID)
	{
		foreach (AudioObject sound in Sounds())
		{
			if (sound.audioID == audioID && sound.IsPlaying())
			{
				return true;
			}
		}
		return false;
	}
}
