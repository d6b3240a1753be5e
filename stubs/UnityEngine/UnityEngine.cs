// Stand-in for the Unity engine, which is not rebuilt here: the members that the game's scripts call,
// plus what a host needs to run them as Unity does (Engine: objects, Start once, Update each frame on
// enabled scripts, coroutines, a message sent by name). Every effect that leaves the game for the
// engine or the device is written as one line on standard output.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		const float frameTime = 0.02f;
		public static bool quit;
		static List<GameObject> objects = new List<GameObject>();
		static List<(Coroutine coroutine, int frame, double until)> routines = new List<(Coroutine, int, double)>();
		static int frame;
		static double time;

		// A new scene: the objects and coroutines of the last one are gone.
		public static void Load()
		{
			objects.Clear();
			routines.Clear();
		}

		internal static void Add(GameObject gameObject)
		{
			objects.Add(gameObject);
		}

		public static void Run(float seconds)
		{
			for (int frames = (int)Math.Round(seconds / frameTime); frames > 0; frames--)
				Frame();
		}

		public static void Frame()
		{
			frame++;
			time += frameTime * Time.timeScale;
			foreach (GameObject gameObject in objects.ToArray())
				foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToArray())
					if (gameObject.activeSelf && script.enabled)
					{
						if (!script.started)
						{
							script.started = true;
							Call(script, "Start", null);
						}
						Call(script, "Update", null);
					}
			// A yielded null or WWW resumes on the next frame, a WaitForSeconds once its game time is up,
			// a Coroutine once that coroutine has ended.
			foreach (var waiting in routines.ToArray())
				if (waiting.frame < frame && waiting.until <= time + 1e-6 && !(waiting.coroutine.routine.Current is Coroutine { done: false }))
				{
					routines.Remove(waiting);
					Resume(waiting.coroutine);
				}
		}

		internal static void Resume(Coroutine coroutine)
		{
			if (coroutine.routine.MoveNext())
				routines.Add((coroutine, frame, time + ((coroutine.routine.Current as WaitForSeconds)?.seconds ?? 0)));
			else
				coroutine.done = true;
		}

		internal static void Call(MonoBehaviour script, string methodName, object value)
		{
			MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			// A method that returns an IEnumerator (Start among them) runs as a coroutine.
			if (method != null && method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value ?? Type.Missing }) is IEnumerator routine)
				script.StartCoroutine(routine);
		}
	}

	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.Add(this);
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// This stub calls neither Awake nor OnEnable on the new component, unlike Unity, which
			// calls them as soon as a script is added. Engine.Frame later calls only Start and
			// Update.
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		// Calls the method of that name on every script of this object, as Unity does for a click or a trigger.
		public void SendMessage(string methodName, object value = null)
		{
			// A method name that no script has is skipped silently here, unlike Unity's default,
			// which logs an error for a message with no receiver.
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
				Engine.Call(script, methodName, value);
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { routine = routine };
			Engine.Resume(coroutine);
			return coroutine;
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal bool done;
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Transform parent { get; private set; }

		public void SetParent(Transform parent)
		{
			// This stub sets only the reference and leaves localPosition as it was, unlike Unity,
			// whose SetParent keeps the world position by changing the local one.
			this.parent = parent;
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

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider { }

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Canvas : Behaviour { }

	public class AudioClip { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;
		public bool loop;

		public void Play()
		{
			Console.WriteLine("Sound " + (loop ? "looping " : "") + "at " + volume * AudioListener.volume);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Console.WriteLine("Sound at " + volume * volumeScale * AudioListener.volume);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Animator : Behaviour
	{
		public void Play(string stateName)
		{
			Console.WriteLine("Animation " + stateName);
		}
	}

	public enum ScreenOrientation { LandscapeLeft = 3 }

	public static class Screen
	{
		public static ScreenOrientation orientation;
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static string GetString(string key)
		{
			object value;
			return prefs.TryGetValue(key, out value) ? value as string ?? "" : "";
		}

		public static void SetString(string key, string value)
		{
			prefs[key] = value;
		}
	}

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			// Only the name is written here: no scene is loaded and Engine.Load is not called,
			// unlike Unity, which replaces the current scene's objects.
			Console.WriteLine("LoadLevel " + name);
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("Quit");
			Engine.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("Log " + message);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public class Texture2D
	{
		public int width, height;
	}

	public class Sprite
	{
		public Rect rect;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { rect = rect };
		}
	}

	// A real HTTP GET (HttpClient honours http_proxy); the download finishes inside the constructor.
	public class WWW
	{
		public string text, error;
		public int bytesDownloaded;
		public bool isDone;
		public Texture2D texture = new Texture2D();

		public WWW(string url)
		{
			byte[] bytes = new byte[0];
			try
			{
				using HttpClient client = new HttpClient();
				HttpResponseMessage response = client.GetAsync(url).Result;
				if (response.IsSuccessStatusCode)
					bytes = response.Content.ReadAsByteArrayAsync().Result;
				else
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
			bytesDownloaded = bytes.Length;
			text = System.Text.Encoding.UTF8.GetString(bytes);
			// A PNG's header holds its width and height at bytes 16 and 20.
			if (bytes.Length >= 24)
			{
				texture.width = BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16));
				texture.height = BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20));
			}
			isDone = true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Button : Behaviour { }

	public class Image : Component
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}
