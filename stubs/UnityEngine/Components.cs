// Stand-in for the Unity engine's built-in components (Rigidbody, joints, ConstantForce, Collider,
// Collision, Camera, Canvas, Renderer, Material, AudioSource, AudioListener, ParticleSystem,
// TextMesh, Animation, Animator, textures). Unity is not on this machine. These are plain data the
// scripts set and read back: no physics simulation, no renderer and no sound. The Animator applies
// the state transitions that the host gives it as the scene's animator controller data.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	/// <summary>
	/// AddForce and AddTorque change the velocities as one physics step would (force mode Force);
	/// nothing moves the body.
	/// </summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public RigidbodyConstraints constraints;
		public bool sleeping;

		public void AddForce(Vector3 force) => velocity += force / mass * Time.fixedDeltaTime;
		public void AddTorque(Vector3 torque) => angularVelocity += torque / mass * Time.fixedDeltaTime;
		public void WakeUp() => sleeping = false;
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public float breakForce = Mathf.Infinity;
	}

	public class FixedJoint : Joint { }

	public class HingeJoint : Joint
	{
		public Vector3 axis = new Vector3(1, 0, 0);
	}

	public class SpringJoint : Joint
	{
		public float damper = 0.2f;
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force;
		public Vector3 relativeForce;
	}

	public class Collider : Component
	{
		public bool enabled = true;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() is Rigidbody body && body) return body;
				return null;
			}
		}
	}

	public class Collision
	{
		public Collision(GameObject other) { gameObject = other; }

		public GameObject gameObject { get; }
		public Transform transform => gameObject.transform;
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// A plain orthographic view centred on the camera, 100 pixels to a unit.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 offset = world - transform.position;
			return new Vector3(offset.x * 100f + Screen.width / 2, offset.y * 100f + Screen.height / 2, offset.z);
		}
	}

	public class Canvas : Behaviour { }

	public class Shader : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public Color color = Color.white;
		public Shader shader;

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			shader = source.shader;
			floats = new Dictionary<string, float>(source.floats);
		}

		public void SetFloat(string property, float value) => floats[property] = value;
	}

	/// <summary>
	/// Reading material gives this renderer its own copy of the shared one, as in Unity.
	/// </summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		bool own_material;

		public Material material
		{
			get
			{
				if (!own_material) { sharedMaterial = new Material(sharedMaterial); own_material = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; own_material = false; }
		}

		internal override void Cloned() => own_material = false;
	}

	public class Texture : Object { }

	public enum TextureFormat { RGBA32 = 4 }

	public class Texture2D : Texture
	{
		public readonly int width, height;
		byte[] data;

		public Texture2D(int width, int height, TextureFormat format, bool mip_chain, bool linear)
		{
			this.width = width;
			this.height = height;
		}

		public void LoadRawTextureData(byte[] raw) => data = raw;
		public void Apply() { }
	}

	public class Sprite : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float pitch = 1f;
		public bool isPlaying;

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class AudioListener : Behaviour { }

	/// <summary>
	/// Plays on creation when play_on_awake is set; it is alive while playing and, unless looping,
	/// for duration seconds after its last Play.
	/// </summary>
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool loop;
		public bool play_on_awake = true;
		public bool isPlaying;
		float started = Time.time;

		public ParticleSystem() { isPlaying = play_on_awake; }

		public void Play() { isPlaying = true; started = Time.time; }
		public void Stop() => isPlaying = false;
		public bool IsAlive() => isPlaying && (loop || Time.time - started < duration);

		internal override void Cloned() { started = Time.time; isPlaying = play_on_awake; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	/// <summary>
	/// The legacy animation component: Play records the clip that plays.
	/// </summary>
	public class Animation : Behaviour
	{
		public string clip_playing;

		public bool Play(string clip) { clip_playing = clip; return true; }
	}

	public struct AnimatorStateInfo
	{
		readonly string state;

		internal AnimatorStateInfo(string state, float normalized_time) { this.state = state; normalizedTime = normalized_time; }

		public float normalizedTime { get; }
		public bool IsName(string name) => state == name;
	}

	/// <summary>
	/// Holds the current state and the time spent in it. The host supplies the controller: for a
	/// state, its clip length and the state that follows when the clip ends (AddState), and an
	/// optional sampler called every frame with the state and its normalized time, where the host
	/// sets what the clips animate. States with no entry last one second and stay.
	/// </summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, (float length, string next)> states = new Dictionary<string, (float, string)>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		string state = "";
		float state_time;

		public Action<Animator, string, float> sampler;

		public void AddState(string name, float length, string next = null) => states[name] = (length, next);

		public string current_state => state;

		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;

		float Length(string name) => states.TryGetValue(name, out var s) ? s.length : 1f;

		public void Play(string name) => Play(name, -1, 0f);

		public void Play(string name, int layer, float normalized_time)
		{
			state = name;
			state_time = normalized_time * Length(name);
		}

		public void SetBool(string name, bool value) => bools[name] = value;

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo(state, state_time / Length(state));

		internal void Advance(float dt)
		{
			if (!enabled || !gameObject.activeInHierarchy) return;
			state_time += dt;
			if (states.TryGetValue(state, out var s) && s.next != null && state_time >= s.length - 1e-4f)
			{
				state = s.next;
				state_time = 0f;
			}
			sampler?.Invoke(this, state, state_time / Length(state));
		}
	}
}
