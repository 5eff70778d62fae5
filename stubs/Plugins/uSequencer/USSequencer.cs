// Stands in for WellFired uSequencer's USSequencer: a cutscene that, once played, runs for its Duration
// on the scaled clock and then stops; nothing it would animate moves here.
using UnityEngine;

namespace WellFired
{
	public class USSequencer : MonoBehaviour
	{
		public float Duration = 10f;
		private float startTime;
		private bool playing;

		public bool IsPlaying
		{
			get { return playing && Time.time - startTime < Duration; }
		}

		public void Play()
		{
			if (!IsPlaying)
			{
				startTime = Time.time;
			}
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}
	}
}
