// Stand-in for the Unity engine (UnityEngine), which can't run here: only the members the project calls.
// The host (example/) builds the scene, sends Awake, Start and Update with SendMessage, feeds Time, Input
// and Screen, and reads what Application was asked to do.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// This stub shallow-copies only the object's own components, ignores the rotation and
			// sends no Awake, unlike Unity, which copies children too, applies the rotation and
			// calls Awake on the clone.
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.transform.position = position;
			foreach(Component component in source.components)
			{
				if(!(component is Transform))
				{
					Component clone = (Component)component.MemberwiseClone();
					clone.gameObject = copy;
					copy.components.Add(clone);
				}
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		// The objects of the loaded scene, as the host holds them.
		public static readonly List<GameObject> all = new List<GameObject>();

		public string name;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public bool activeSelf { get; private set; } = true;
		public Renderer renderer => GetComponent<Renderer>();

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

		// Calls the method on every MonoBehaviour that has it; tells whether any had it.
		public bool SendMessage(string methodName)
		{
			bool received = false;
			foreach(Component component in components.ToArray())
			{
				MethodInfo method = component is MonoBehaviour ? component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) : null;
				if(method != null)
				{
					method.Invoke(component, null);
					received = true;
				}
			}
			return received;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		private readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get; private set; }

		public Vector3 position
		{
			// The parent's rotation and scale are ignored here, unlike Unity.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public void SetParent(Transform newParent)
		{
			// The old parent keeps this child in its list and the local position is kept, unlike
			// Unity, which detaches the child and by default keeps its world position.
			parent = newParent;
			newParent.children.Add(this);
		}

		public Transform FindChild(string name) => children.Find(child => child.gameObject.name == name);
	}

	public class Renderer : Component
	{
		public Material material;
		public bool enabled = true;
	}

	public class Material : Object
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public float startSpeed = 5f;
		public Color startColor = new Color(1f, 1f, 1f, 1f);
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		/// <summary>
		/// This stub removes nothing, unlike Unity, which clears the live particles.
		/// </summary>
		public void Clear()
		{
		}
	}

	public class AudioSource : Component
	{
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying never turns false again in this stub, unlike Unity, where it ends with the
		/// clip.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 0f ? this * (1f / magnitude) : zero;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
		public override string ToString() => string.Format("({0}, {1}, {2})", x, y, z);
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
	}

	public static class Mathf
	{
		public static float Sin(float f) => MathF.Sin(f);
		public static float Sqrt(float f) => MathF.Sqrt(f);
		public static float Abs(float f) => MathF.Abs(f);
		public static int Min(int a, int b) => Math.Min(a, b);
		public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		// The keys the host presses this frame.
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Application
	{
		public static int loadedLevel;
		// What the game last asked the browser to open or run, for the host to read.
		public static string openedURL;
		public static string evaluatedScript;

		/// <summary>
		/// Only the index is recorded here; Unity would replace the scene.
		/// </summary>
		public static void LoadLevel(int index) => loadedLevel = index;
		public static void OpenURL(string url) => openedURL = url;
		public static void ExternalEval(string script) => evaluatedScript = script;
	}

	// Kept in memory for as long as the program runs.
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static void SetInt(string key, int value) => values[key] = value;
		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int value) ? value : defaultValue;
	}
}
