// Part of the stand-in of the Unity engine: AudioClip (a blank placeholder with a length) and AudioSource (records
// what it plays; a played clip counts as playing for its length on game time). No sound is made.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		float endsAt = -1f;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		/// <summary>Every clip this source played or played one-shot, oldest first (for tests).</summary>
		public System.Collections.Generic.List<AudioClip> Played { get; } = new System.Collections.Generic.List<AudioClip>();

		public bool isPlaying => endsAt >= 0f && (loop || Time.time < endsAt);
		public void Play()
		{
			if (clip == null) return;
			Played.Add(clip);
			endsAt = Time.time + clip.length / (pitch == 0f ? 1f : System.Math.Abs(pitch));
		}
		public void Play(ulong delay) => Play();
		public void PlayOneShot(AudioClip oneShot) { if (oneShot != null) Played.Add(oneShot); }
		public void PlayOneShot(AudioClip oneShot, float volumeScale) => PlayOneShot(oneShot);
		public void Stop() => endsAt = -1f;
		public void Pause() => endsAt = -1f;
	}
}
