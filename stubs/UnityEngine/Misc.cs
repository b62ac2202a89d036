// Stand-in for Unity (UnityEngine): coroutine yields, audio, animation, camera, colliders, renderers, materials, textures, particles, lights.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly Stack<System.Collections.IEnumerator> stack = new Stack<System.Collections.IEnumerator>();
		internal MonoBehaviour owner;
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	// length is settable here (Unity reads it from the audio data) so that the host can make clips.
	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		float startedAt = -1f, oneShotEnd = -1f;
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public bool mute { get; set; }
		public bool isPlaying { get { return Time.realtimeSinceStartup < oneShotEnd || startedAt >= 0f && clip != null && (loop || Time.realtimeSinceStartup - startedAt < clip.length); } }
		public void PlayOneShot(AudioClip clip, float volumeScale) { oneShotEnd = Math.Max(oneShotEnd, Time.realtimeSinceStartup + clip.length); }
		public void Play() { startedAt = Time.realtimeSinceStartup; }
	}

	// length is settable here (Unity reads it from the curves) so that the host can make clips.
	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public class AnimationState
	{
		internal bool playing;
		internal string name;
		internal AnimationClip clip;
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour
	{
		List<AnimationClip> clips = new List<AnimationClip>();
		List<string> names = new List<string>();
		[NonSerialized] Dictionary<string, AnimationState> states;
		public AnimationClip clip { get; set; }

		Dictionary<string, AnimationState> States
		{
			get
			{
				if (states == null)
				{
					states = new Dictionary<string, AnimationState>();
					for (int i = 0; i < clips.Count; i++) states[names[i]] = new AnimationState { name = names[i], clip = clips[i] };
				}
				return states;
			}
		}

		public AnimationState this[string name] { get { return States.TryGetValue(name, out var s) ? s : null; } }
		public void AddClip(AnimationClip clip, string newName)
		{
			clips.Add(clip);
			names.Add(newName);
			States[newName] = new AnimationState { name = newName, clip = clip };
			if (this.clip == null) this.clip = clip;
		}
		public bool Play()
		{
			var s = States.Values.FirstOrDefault(x => x.clip == clip);
			if (s == null || !gameObject.activeInHierarchy) return false;
			foreach (var x in States.Values) x.playing = false;
			s.playing = true;
			return true;
		}

		internal void Tick(float dt)
		{
			if (!enabled) return;
			foreach (var s in States.Values.Where(s => s.playing))
			{
				s.time += dt * s.speed;
				if (s.time > s.length || s.time < 0f) { s.playing = false; s.time = 0f; }
			}
		}
	}

	public class Camera : Behaviour
	{
		public Rect pixelRect { get; set; } = new Rect(0f, 0f, Screen.width, Screen.height);
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);
	}

	public class Renderer : Component
	{
		public Material material { get; set; }
	}

	public class MeshRenderer : Renderer { }

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Material(Shader shader) { }
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class ParticleSystem : Component
	{
		public void Play() { }
	}

	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
	}
}
