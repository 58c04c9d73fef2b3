/*
 * Stand-in for the Unity engine's scene objects: game objects holding components, transforms with
 * parents and children, and the components the scripts reach (rigidbody, renderer, light, camera,
 * audio source). No physics solver and no renderer: a rigidbody only keeps its velocity, and what is
 * visible is what the player that builds the scene says.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Renderer renderer => gameObject.renderer;
		public Light light => GetComponent(typeof(Light)) as Light;
		public AudioSource audio => GetComponent(typeof(AudioSource)) as AudioSource;
		public bool active => gameObject.active;
		public string tag => gameObject.tag;
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Console.WriteLine(message);
	}

	public class GameObject : Object
	{
		/// <summary>Every object of the loaded scene, in the order made; the player runs them.</summary>
		public static List<GameObject> all = new List<GameObject>();

		List<Component> components = new List<Component>();
		bool activeSelf = true;
		public Transform transform;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public Component[] GetComponents(Type type) => components.FindAll(type.IsInstanceOfType).ToArray();

		/// <summary>Active when it and every parent are.</summary>
		public bool active => activeSelf && (transform.parent == null || transform.parent.gameObject.active);
		public void SetActive(bool value) => activeSelf = value;

		public Rigidbody rigidbody => GetComponent(typeof(Rigidbody)) as Rigidbody;
		public Renderer renderer => GetComponent(typeof(Renderer)) as Renderer;
	}

	public class Transform : Component
	{
		Transform parentTransform;
		List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get => parentTransform;
			// The setter only adds this child to the new parent: the old parent keeps it, a null
			// parent throws and localPosition is kept. Unity moves the child, detaches it on null
			// and keeps its world position.
			set { parentTransform = value; value.children.Add(this); }
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

		/// <summary>
		/// Matches only a direct child's name, giving null when there is none. Unity's
		/// Transform.Find also takes a path such as a/b.
		/// </summary>
		public Transform Find(string name) => children.Find(child => child.gameObject.name == name);

		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64
	}

	public enum ForceMode { Impulse }

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;
		public Vector3 centerOfMass;
		public RigidbodyConstraints constraints;

		public Vector3 worldCenterOfMass => transform.position + transform.rotation * centerOfMass;

		/// <summary>An impulse: the velocity changes by the force over the mass.</summary>
		public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force / mass;
		public void AddRelativeForce(Vector3 force, ForceMode mode) => AddForce(transform.rotation * force, mode);
	}

	public class Material
	{
		public Texture2D mainTexture;
	}

	public class Renderer : Component
	{
		public bool isVisible;
		public Material material = new Material();
	}

	public class Light : Component
	{
		public float intensity;
	}

	public class Camera : Component
	{
		public static Camera main => GameObject.all.Find(o => o.tag == "MainCamera")?.GetComponent(typeof(Camera)) as Camera;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		bool playing;
		float playedAt;

		public void Play() {
			playing = true;
			playedAt = Time.time;
		}

		public void Stop() => playing = false;

		/// <summary>From Play until Stop or until the clip's length has passed.</summary>
		public bool isPlaying => playing && clip != null && Time.time - playedAt < clip.length;
	}

	public class Collider : Component { }

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}
}
