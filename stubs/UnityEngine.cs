// Stand-in for the Unity engine, which cannot be had here: only the API that src/, example/ and
// tests/ use. Engine.Frame is the player loop the host drives; SceneManager.BuildList holds the
// host's scene layouts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Unity's == also treats a destroyed object as null; here only this conversion to bool
		/// sees destruction.
		/// </summary>
		public static implicit operator bool(Object obj) { return obj != null && !obj.destroyed; }

		/// <summary>
		/// Here destruction takes effect at once and sends no OnDisable or OnDestroy, whereas Unity
		/// destroys at the end of the frame and sends both.
		/// </summary>
		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			var go = obj as GameObject;
			if (go == null) return;
			Engine.Objects.Remove(go);
			foreach (var c in go.components) c.destroyed = true;
			foreach (var child in go.transform.children) Destroy(child.gameObject);
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.Objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
		}

		/// <summary>
		/// The copy gets only the name and pose, with no components or children, and is always
		/// active, while Unity clones the whole object.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Deactivating sends no OnDisable here, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (value && !Engine.Laying && activeInHierarchy) Engine.Enable(this);
		}

		/// <summary>
		/// Unlike Unity, adding a component to an active object sends no Awake or OnEnable here.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			// Unity's serializer creates the UnityEvent fields.
			foreach (var field in typeof(T).GetFields())
				if (field.FieldType == typeof(UnityEvent)) field.SetValue(c, new UnityEvent());
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 position;
		public Quaternion rotation;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Matches a direct child's name only; Unity's Find also takes a path with slashes.
		/// </summary>
		public Transform Find(string name) { return children.Find(c => c.gameObject.name == name); }
	}

	public class MonoBehaviour : Component
	{
		internal bool awake, started;

		internal void Enable()
		{
			if (!awake)
			{
				awake = true;
				Send("Awake");
			}
			Send("OnEnable");
		}

		// Calls a message method by name, private ones too, unless this object is destroyed.
		internal void Send(string method)
		{
			var found = GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (found != null && this) found.Invoke(this, null);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			// Whatever a routine yields, it resumes on the next frame here, whereas Unity waits
			// out a yielded WaitForSeconds.
			if (routine.MoveNext()) Engine.Routines.Add((this, routine));
		}

		public void Invoke(string methodName, float time) { Engine.Invokes.Add((this, methodName, Engine.GameTime + time)); }
		public void CancelInvoke(string methodName) { Engine.Invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion { }

	public static class Mathf
	{
		public static float Clamp01(float value) { return Math.Max(0f, Math.Min(1f, value)); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> Values = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var value) ? value : defaultValue; }
		/// <summary>
		/// Values live in memory only, while Unity saves them across runs.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void DeleteAll() { Values.Clear(); }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public int order;
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height) { }
	}

	public class HideInInspectorAttribute : Attribute { }

	public class AsyncOperation
	{
		internal int scene;
		public bool allowSceneActivation = true;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	/// <summary>
	/// The player loop: one Frame runs the scene load, Start, Update, coroutines, invokes and
	/// LateUpdate, as Unity does each frame.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> Routines = new List<(MonoBehaviour, IEnumerator)>();
		internal static readonly List<(MonoBehaviour owner, string method, float time)> Invokes = new List<(MonoBehaviour, string, float)>();
		internal static AsyncOperation Loading;
		internal static bool Laying;
		internal static int Scene;
		internal static float GameTime;

		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			GameTime += Time.deltaTime;
			var op = Loading;
			if (op != null && op.progress < 0.9f)
			{
				op.progress = Math.Min(op.progress + 0.25f, 0.9f);
			}
			else if (op != null && op.allowSceneActivation)
			{
				Load(op.scene);
				op.isDone = true;
			}
			foreach (var b in Live())
				if (!b.started)
				{
					b.started = true;
					b.Send("Start");
				}
			foreach (var b in Live()) b.Send("Update");
			foreach (var r in Routines.ToArray())
				if (!r.owner || !r.routine.MoveNext()) Routines.Remove(r);
			foreach (var i in Invokes.ToArray())
				if (i.time <= GameTime && Invokes.Remove(i)) i.owner.Send(i.method);
			foreach (var b in Live()) b.Send("LateUpdate");
		}

		// Lays out the scene, then wakes it, so that Awake finds the fields the layout sets.
		internal static void Load(int index)
		{
			Loading = null;
			foreach (var go in Objects.ToArray()) Object.Destroy(go);
			Scene = index;
			Laying = true;
			SceneManager.BuildList[index].lay();
			Laying = false;
			foreach (var b in Live())
				if (!b.awake) b.Enable();
		}

		internal static void Enable(GameObject go)
		{
			foreach (var b in go.GetComponents<MonoBehaviour>()) b.Enable();
			foreach (var child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Enable(child.gameObject);
		}

		static List<MonoBehaviour> Live()
		{
			return Objects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<MonoBehaviour>()).ToList();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public float fillAmount;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		UnityAction listeners;
		public void AddListener(UnityAction call) { listeners += call; }
		public void Invoke() { listeners?.Invoke(); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
		public string name;
	}

	public static class SceneManager
	{
		// The build list in build-index order: each scene's name and the host's method that lays it out.
		public static readonly List<(string name, Action lay)> BuildList = new List<(string, Action)>();

		public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.Scene, name = BuildList[Engine.Scene].name }; }
		/// <summary>
		/// Loads at once, while Unity completes a LoadScene on the next frame.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex) { Engine.Load(sceneBuildIndex); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(BuildList.FindIndex(s => s.name == sceneName)); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Engine.Loading = new AsyncOperation { scene = sceneBuildIndex }; }
	}
}
