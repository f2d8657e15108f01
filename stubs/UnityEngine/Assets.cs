// Stand-ins for Unity's assets and built-in components. Nothing is drawn or heard: AudioSource
// prints a line for each play and stop, ParticleSystem keeps its state.
namespace UnityEngine
{
	public class Sprite : Object
	{
		public Sprite(string name)
		{
			this.name = name;
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D(string name)
		{
			this.name = name;
		}
	}

	public class TextAsset : Object
	{
		readonly string text_;

		public TextAsset(string text)
		{
			text_ = text;
		}

		public string text { get { return text_; } }
	}

	public class AudioClip : Object
	{
		readonly float length_;

		public AudioClip(string name, float length)
		{
			this.name = name;
			length_ = length;
		}

		public float length { get { return length_; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1f;
		public float time;
		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			if (clip == null)
				return;
			playing = true;
			Debug.Log("audio: play " + clip.name);
		}

		public void PlayDelayed(float delay)
		{
			if (clip == null)
				return;
			playing = true;
			Debug.Log("audio: play " + clip.name + " after " + delay + "s");
		}

		public void Stop()
		{
			if (!playing)
				return;
			playing = false;
			Debug.Log("audio: stop " + (clip == null ? "" : clip.name));
		}
	}

	public class ParticleSystem : Component
	{
		public int maxParticles = 1000;
		bool playing = true;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}

		public void Clear()
		{
		}
	}

	public class BoxCollider : Behaviour
	{
	}
}
