// Stand-in for the Unity engine, not the engine itself: the objects, components and player loop that the
// game's scripts use, with only the members they call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// An object counts as true when it is there, as in "if (!renderer)".
		public static implicit operator bool (Object o)
		{
			return o is not null;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			PlayerLoop.scene.Add (this);
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return (T)GetComponent (typeof(T));
		}

		public Component GetComponent (Type type)
		{
			return components.FirstOrDefault (type.IsInstanceOfType);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = new Quaternion (0, 0, 0, 1);

		public Vector3 forward { get { return rotation * new Vector3 (0, 0, 1); } }

		// The rotation's angles in degrees, 0 to 360, undoing Quaternion.Euler's order: z, then x, then y.
		public Vector3 eulerAngles {
			get {
				var q = rotation;
				float x = MathF.Asin (Math.Clamp (2 * (q.w * q.x - q.y * q.z), -1, 1));
				float y = MathF.Atan2 (2 * (q.w * q.y + q.x * q.z), 1 - 2 * (q.x * q.x + q.y * q.y));
				float z = MathF.Atan2 (2 * (q.w * q.z + q.x * q.y), 1 - 2 * (q.x * q.x + q.z * q.z));
				static float Degrees (float radians) => Mathf.Repeat (radians * 180 / MathF.PI, 360);
				return new Vector3 (Degrees (x), Degrees (y), Degrees (z));
			}
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		// Switching it calls the component's OnEnable or OnDisable, as Unity does.
		public bool enabled {
			get { return isEnabled; }
			set {
				if (value != isEnabled) {
					isEnabled = value;
					Send (value ? "OnEnable" : "OnDisable");
				}
			}
		}

		// Calls the method of that name, public or private, as Unity finds its messages by name.
		internal void Send (string message)
		{
			GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs the coroutine at once up to its first yield, then once a frame after Update until it ends.
		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext ())
				PlayerLoop.coroutines.Add (routine);
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
	}

	// No colliders here: moving adds the motion to the position.
	public class CharacterController : Component
	{
		public void Move (Vector3 motion)
		{
			transform.position = transform.position + motion;
		}
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent (Type type)
		{
		}
	}

	/// <summary>
	/// The engine's part that the host program and the tests drive; not a Unity API.
	/// </summary>
	public static class PlayerLoop
	{
		internal static readonly List<GameObject> scene = new List<GameObject> ();
		internal static readonly List<IEnumerator> coroutines = new List<IEnumerator> ();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation> ();

		// A fresh start: no objects, coroutines, loads or shader keywords, and the time at 0.
		public static void Reset ()
		{
			scene.Clear ();
			coroutines.Clear ();
			loads.Clear ();
			Shader.keywords.Clear ();
			Time.time = 0;
			Time.timeScale = 1;
		}

		// Awake, then OnEnable, then Start.
		public static void StartScene ()
		{
			Send ("Awake");
			Send ("OnEnable");
			Send ("Start");
		}

		// Time and the loads move on, Update runs, then the coroutines resume.
		public static void PlayFrame ()
		{
			Time.time += Time.deltaTime;
			loads.RemoveAll (load => load.Step ());
			Send ("Update");
			foreach (var routine in coroutines.ToArray ()) {
				if (!routine.MoveNext ())
					coroutines.Remove (routine);
			}
		}

		// To the MonoBehaviours of active GameObjects: the enabled ones, and for Awake the disabled ones too.
		static void Send (string message)
		{
			var behaviours = scene.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<MonoBehaviour> ());
			foreach (var behaviour in behaviours.Where (b => b.enabled || message == "Awake").ToList ())
				behaviour.Send (message);
		}
	}
}
