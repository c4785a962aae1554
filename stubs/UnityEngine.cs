// Stand-in for the Unity engine (namespace UnityEngine): there is no Unity here. It holds the types
// and members the scripts call, and does for real what they rest on: objects with their components
// and hierarchy, the life cycle (Awake, OnEnable, Start, OnDisable, OnGUI), frames and coroutines,
// SendMessage, PlayerPrefs in memory, and WWW over real HTTP. Nothing is drawn or played.
// Engine.Step is the host's entry: it advances one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<Action> nextFrame = new List<Action>();
		internal static List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static double clock;
		internal static int frame;

		/// <summary>
		/// Advances one frame by the given seconds: runs what was queued for this frame, pending
		/// Starts, resumes coroutines, then calls OnGUI on active behaviours.
		/// </summary>
		public static void Step(float seconds)
		{
			clock += seconds;
			frame++;
			Time.deltaTime = seconds;
			List<Action> queued = nextFrame;
			nextFrame = new List<Action>();
			foreach (Action action in queued)
			{
				action();
			}
			List<MonoBehaviour> starts = pendingStarts;
			pendingStarts = new List<MonoBehaviour>();
			foreach (MonoBehaviour behaviour in starts)
			{
				if (behaviour.gameObject.activeInHierarchy)
				{
					object result = behaviour.CallMethod("Start");
					if (result is IEnumerator routine)
					{
						behaviour.StartCoroutine(routine);
					}
				}
			}
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (!coroutine.done && coroutine.resumedFrame < frame && coroutine.Ready())
				{
					coroutine.MoveNext();
				}
			}
			coroutines.RemoveAll(c => c.done);
			// Each frame here calls only OnGUI, and only once. Unity also calls Update and
			// LateUpdate, and may call OnGUI several times a frame, once per GUI event.
			foreach (GameObject gameObject in GameObject.all.ToArray())
			{
				if (gameObject.activeInHierarchy)
				{
					foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
					{
						behaviour.CallMethod("OnGUI");
					}
				}
			}
		}

		/// <summary>
		/// For tests: destroys every object and clears the clock, the queues and PlayerPrefs.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject gameObject in GameObject.all.ToArray())
			{
				Object.Destroy(gameObject);
			}
			nextFrame.Clear();
			pendingStarts.Clear();
			coroutines.Clear();
			clock = 0;
			PlayerPrefs.DeleteAll();
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Only a GameObject is destroyed, at once, with OnDisable but no OnDestroy, and a
		/// component passed here stays. Unity also removes components and delays destruction until
		/// after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject gameObject && !gameObject.destroyed)
			{
				gameObject.SetActive(false);
				foreach (Transform child in gameObject.transform.children.ToArray())
				{
					Destroy(child.gameObject);
				}
				gameObject.transform.SetParent(null);
				gameObject.destroyed = true;
				GameObject.all.Remove(gameObject);
			}
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject gameObject = obj is Component component ? component.gameObject : (GameObject)obj;
			gameObject.keptOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject gameObject in GameObject.all)
			{
				if (gameObject.activeInHierarchy)
				{
					T found = gameObject.GetComponent<T>();
					if (found != null)
					{
						return found;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the bare name, where Unity appends the type in parentheses.
		/// </summary>
		public override string ToString()
		{
			return name;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		private bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			all.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			active = value;
			if (!wasActive && activeInHierarchy)
			{
				Enable();
			}
			else if (wasActive && !activeInHierarchy)
			{
				Disable();
			}
		}

		private void Enable()
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				behaviour.Wake();
			}
			foreach (Transform child in transform.children.ToArray())
			{
				if (child.gameObject.active && activeInHierarchy)
				{
					child.gameObject.Enable();
				}
			}
		}

		private void Disable()
		{
			foreach (Transform child in transform.children.ToArray())
			{
				if (child.gameObject.active)
				{
					child.gameObject.Disable();
				}
			}
			Engine.coroutines.ForEach(c => { if (c.owner.gameObject == this) c.done = true; });
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				behaviour.CallMethod("OnDisable");
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour && activeInHierarchy)
			{
				behaviour.Wake();
			}
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		/// <summary>Calls the named method on each behaviour of this object that has it.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				behaviour.CallMethod(methodName, value);
			}
		}

		public static GameObject Find(string name)
		{
			// Matches the name only, where Unity also accepts a path of names separated by
			// slashes.
			return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
	}

	/// <summary>
	/// A component's name is its own field, never set here, so it reads null. In Unity it is the
	/// name of its GameObject.
	/// </summary>
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
				{
					return found;
				}
			}
			return default(T);
		}

		public bool CompareTag(string tag)
		{
			return gameObject.CompareTag(tag);
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform newParent)
		{
			if (parent != null)
			{
				parent.children.Remove(this);
			}
			parent = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
			}
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		private bool awoken;

		internal void Wake()
		{
			if (!awoken)
			{
				awoken = true;
				CallMethod("Awake");
				// An Awake that deactivates its own object gets no OnEnable.
				if (!gameObject.activeInHierarchy)
				{
					return;
				}
				Engine.pendingStarts.Add(this);
			}
			CallMethod("OnEnable");
		}

		internal object CallMethod(string methodName, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
			{
				return null;
			}
			try
			{
				return method.Invoke(this, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine);
			coroutine.MoveNext();
			if (!coroutine.done)
			{
				Engine.coroutines.Add(coroutine);
			}
			return coroutine;
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal bool done;
		internal int resumedFrame;
		private IEnumerator routine;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready()
		{
			object current = routine.Current;
			if (current is WaitForSeconds wait)
			{
				return Engine.clock >= wait.resumeAt - 1e-4;
			}
			if (current is Coroutine other)
			{
				return other.done;
			}
			return true;
		}

		/// <summary>A coroutine waiting on this one resumes as soon as it ends.</summary>
		internal void MoveNext()
		{
			resumedFrame = Engine.frame;
			if (!routine.MoveNext())
			{
				done = true;
				foreach (Coroutine waiting in Engine.coroutines.ToArray())
				{
					if (!waiting.done && waiting.routine.Current == this)
					{
						waiting.MoveNext();
					}
				}
			}
			else if (routine.Current is WaitForSeconds wait)
			{
				wait.resumeAt = Engine.clock + wait.seconds;
			}
		}
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		internal double resumeAt;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time { get { return (float)Engine.clock; } }
	}

	public static class Mathf
	{
		public static float Min(float a, float b)
		{
			return Math.Min(a, b);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out object value) && value is int stored ? stored : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return values.TryGetValue(key, out object value) && value is float stored ? stored : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return values.TryGetValue(key, out object value) && value is string stored ? stored : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1f }; } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color black { get { return new Color { a = 1f }; } }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;
		public string clip;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void CrossFade(string animation)
		{
			clip = animation;
			isPlaying = true;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void Pause()
		{
			isPlaying = false;
		}

		public void UnPause()
		{
			isPlaying = true;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class Texture2D : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		public Texture2D mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer
	{
	}

	public static class Resources
	{
		/// <summary>
		/// Does nothing and returns nothing, where Unity starts unloading and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets()
		{
		}
	}

	public enum FullScreenMovieControlMode
	{
		Full,
		Minimal,
		CancelOnInput,
		Hidden
	}

	public static class Handheld
	{
		/// <summary>There is no screen: the movie is logged and the call returns.</summary>
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Debug.Log("Playing movie " + path);
		}
	}

	/// <summary>A real HTTP POST through HttpClient, read by polling isDone on later frames.</summary>
	public class WWW : IDisposable
	{
		private static HttpClient client = new HttpClient();
		private CancellationTokenSource cancel = new CancellationTokenSource();
		private Task task;
		public string error;
		public string text;
		public Dictionary<string, string> responseHeaders = new Dictionary<string, string>();

		public WWW(string url, byte[] postData)
		{
			task = Send(url, postData);
		}

		private async Task Send(string url, byte[] postData)
		{
			try
			{
				HttpResponseMessage response = await client.PostAsync(url, new ByteArrayContent(postData), cancel.Token);
				foreach (var header in response.Headers.Concat(response.Content.Headers))
				{
					responseHeaders[header.Key] = string.Join(",", header.Value);
				}
				text = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode)
				{
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public bool isDone { get { return task.IsCompleted; } }

		public void Dispose()
		{
			cancel.Cancel();
		}
	}

	/// <summary>The Android bridge: there is no device or Java here, so the plugin is never reached.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public string className;

		public AndroidJavaObject(string className)
		{
			this.className = className;
		}

		/// <summary>
		/// Returns the type's default without reaching Java, where Unity invokes the named Java
		/// method.
		/// </summary>
		public T Call<T>(string methodName, params object[] args)
		{
			return default(T);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}

		public T GetStatic<T>(string fieldName)
		{
			return Bridge<T>(fieldName);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return Bridge<T>(methodName);
		}

		/// <summary>
		/// Reads no Java static. A request for an object gets a new AndroidJavaObject named
		/// class.member, and any other type gets its default.
		/// </summary>
		private T Bridge<T>(string member)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)new AndroidJavaObject(className + "." + member);
			}
			return default(T);
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Text : Behaviour
	{
		public string text;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		private static Scene active;

		/// <summary>Records the scene and destroys every object not kept by DontDestroyOnLoad.</summary>
		public static void LoadScene(string sceneName)
		{
			active.name = sceneName;
			foreach (GameObject gameObject in GameObject.all.ToArray())
			{
				if (gameObject.transform.parent == null && !gameObject.keptOnLoad)
				{
					Object.Destroy(gameObject);
				}
			}
			Debug.Log("Loaded scene " + sceneName);
		}

		public static Scene GetActiveScene()
		{
			return active;
		}
	}
}
