// Stand-in for Unity's AudioSource (UnityEngine), written for ChibiTown's scripts: plays for its clip's length.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		[System.NonSerialized] double end = -1;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool loop { get; set; }
		public float minDistance { get; set; } = 1;
		public AudioRolloffMode rolloffMode { get; set; }

		public bool isPlaying { get { return end >= 0 && (loop || Time.time_now < end); } }

		public void Play() { end = clip == null ? -1 : Time.time_now + clip.length; }
		public void Stop() { end = -1; }
	}
}
