// Stand-in for Unity's AudioSource, AudioClip and AudioListener: no sound; a source "plays" for its clip's
// length, counted on the frame loop's unscaled clock.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Blank placeholder clips last 0 s unless the scene or caller gives a length.
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		[System.NonSerialized] bool m_playing;
		[System.NonSerialized] float m_start;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;

		float elapsed => Time.realtimeSinceStartup - m_start;

		public bool isPlaying => m_playing && clip != null && (loop || elapsed < clip.length);

		public float time
		{
			get { if (!m_playing || clip == null) return 0f; return loop && clip.length > 0f ? elapsed % clip.length : Mathf.Min(elapsed, clip.length); }
			set { m_start = Time.realtimeSinceStartup - value; }
		}

		public void Play() { m_playing = true; m_start = Time.realtimeSinceStartup; }
		public void Stop() { m_playing = false; }

		// A temporary object that plays the clip once and is destroyed when it ends.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			var go = new GameObject("One shot audio");
			go.transform.position = position;
			var src = go.AddComponent<AudioSource>();
			src.clip = clip;
			src.volume = volume;
			src.Play();
			Destroy(go, clip != null ? clip.length : 0f);
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}
}
