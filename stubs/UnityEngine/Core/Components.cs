// Part of the stand-in for the Unity engine: physics, animation, audio and particle components, and the Unity 4 shortcut properties to them.
// They hold their values and keep their play state in game time; nothing is simulated, animated or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
	}

	public class Rigidbody : Component
	{
		public bool freezeRotation { get; set; }
	}

	public sealed class AnimationState
	{
		internal readonly List<Transform> m_mixing = new List<Transform>();

		internal AnimationState(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public string name { get; private set; }
		public float length { get; private set; }
		public float speed { get; set; } = 1f;
		public int layer { get; set; }
		public float time { get; set; }
		public bool enabled { get; set; }
		public float weight { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationBlendMode blendMode { get; set; }

		public void AddMixingTransform(Transform mix)
		{
			AddMixingTransform(mix, true);
		}

		/// <summary>
		/// The recursive flag is ignored here; in Unity, true also adds every child transform below
		/// mix.
		/// </summary>
		public void AddMixingTransform(Transform mix, bool recursive)
		{
			if (!m_mixing.Contains(mix))
				m_mixing.Add(mix);
		}

		public void RemoveMixingTransform(Transform mix)
		{
			m_mixing.Remove(mix);
		}
	}

	// Plays the states of its clips; clips come with animation assets, which are not loaded here, so a name without a clip has no state.
	public class Animation : Behaviour
	{
		[System.NonSerialized]
		readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();
		/// <summary>
		/// One state plays at a time here, because Play replaces it; in Unity, states on different
		/// layers play together.
		/// </summary>
		[System.NonSerialized]
		AnimationState _playing;
		[System.NonSerialized]
		float _startTime;

		public WrapMode wrapMode { get; set; }

		// A clip of the missing art that the code names on a placeholder is a blank one.
		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!_states.TryGetValue(name, out state) && gameObject.IsPlaceholder)
					_states[name] = state = new AnimationState(name, 0f);
				return state;
			}
		}

		public bool isPlaying
		{
			get
			{
				if (_playing == null)
					return false;
				if (_playing.wrapMode == WrapMode.Loop || _playing.wrapMode == WrapMode.PingPong || _playing.wrapMode == WrapMode.ClampForever)
					return true;
				return (Time.time - _startTime) * _playing.speed < _playing.length;
			}
		}

		public bool IsPlaying(string name)
		{
			return isPlaying && _playing.name == name;
		}

		public bool Play()
		{
			foreach (AnimationState state in _states.Values)
				return Play(state.name);
			return false;
		}

		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			_playing = state;
			_startTime = Time.time;
			state.enabled = true;
			state.time = 0f;
			return true;
		}

		/// <summary>
		/// Both overloads switch at once, as Play does; Unity fades the clip in over fadeLength
		/// seconds (0.3 by default) while the others fade out.
		/// </summary>
		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation);
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}

		public void Stop()
		{
			if (_playing != null)
				_playing.enabled = false;
			_playing = null;
		}

		public void Stop(string name)
		{
			if (_playing != null && _playing.name == name)
				Stop();
		}
	}

	public class Animator : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		[System.NonSerialized]
		float _startTime = -1f;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public float volume { get; set; } = 1f;
		public AudioRolloffMode rolloffMode { get; set; }

		public bool isPlaying
		{
			get
			{
				if (_startTime < 0f || clip == null)
					return false;
				return loop || Time.time - _startTime < clip.length;
			}
		}

		public void Play()
		{
			_startTime = Time.time;
		}

		public void Stop()
		{
			_startTime = -1f;
		}

		/// <summary>
		/// Both overloads do nothing here; in Unity, PlayOneShot plays the clip once over what is
		/// playing, without changing clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip)
		{
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}
	}

	public class ParticleSystem : Component
	{
		[System.NonSerialized]
		bool _playing = true;

		public bool isPlaying
		{
			get { return _playing; }
		}

		public void Play()
		{
			_playing = true;
		}

		public void Stop()
		{
			_playing = false;
		}
	}

	public partial class Component
	{
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}

	public sealed partial class GameObject
	{
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}
}
