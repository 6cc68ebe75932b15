// Stand-in for the Unity engine: UnityEngine.AudioClip (no samples; a name and a length).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public AudioClip(string name, float length) { this.name = name; this.length = length; }

		public float length { get; set; }
		public int frequency { get; private set; } = 44100;
		public int channels { get; private set; } = 1;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip c = new AudioClip(name, frequency > 0 ? (float)lengthSamples / frequency : 0f);
			c.frequency = frequency;
			c.channels = channels;
			return c;
		}
	}
}
