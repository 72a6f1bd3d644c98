// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
// members that src/ and play/ call. Nothing is drawn; it keeps the values the scripts set, and
// Engine.Step runs a frame of their Awake, Start, Update and coroutines as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Unlike Unity, which clones the whole hierarchy and applies the rotation, this copies
		/// only the object's own components and ignores rotation and children.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject(original.name);
			copy.components.Clear();
			foreach (Component component in original.components)
				copy.components.Add(component.Clone(copy));
			copy.activeSelf = original.activeSelf;
			copy.transform.position = position;
			return copy;
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			return Engine.objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform => GetComponent<Transform>();
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => activeSelf = value;

		/// <summary>
		/// Unity calls Awake at once when a component is added to an active object, but here Awake
		/// waits for the next Engine.Step.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

		/// <summary>This object's components of type T and those of every object whose parent chain reaches it.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.objects)
				for (Transform t = go.transform; t != null; t = t.parent)
					if (t == transform && (includeInactive || go.activeInHierarchy))
					{
						found.AddRange(go.components.OfType<T>());
						break;
					}
			return found.ToArray();
		}

		public static GameObject Find(string name) => Engine.objects.Find(go => go.activeInHierarchy && go.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		internal virtual Component Clone(GameObject copy)
		{
			Component component = (Component)MemberwiseClone();
			component.gameObject = copy;
			return component;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>Runs the routine at once up to its first yield; Engine.Step goes on with it from the next frame.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { routine = routine, frame = Engine.frame };
			if (coroutine.Step())
				coroutines.Add(coroutine);
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			coroutines.ForEach(c => c.done = true);
			coroutines.Clear();
		}

		internal override Component Clone(GameObject copy)
		{
			MonoBehaviour behaviour = (MonoBehaviour)base.Clone(copy);
			behaviour.awoken = behaviour.started = false;
			behaviour.coroutines = new List<Coroutine>();
			return behaviour;
		}

		internal void Call(string message) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal int frame;
		internal bool done;
		object waitingFor;
		float resumeAt;

		/// <summary>Goes on to the next yield unless what it waits for is still pending; false once it has ended.</summary>
		internal bool Step()
		{
			if (done)
				return false;
			if (Time.time < resumeAt || (waitingFor is Coroutine other && !other.done))
				return true;
			if (!routine.MoveNext())
			{
				done = true;
				return false;
			}
			waitingFor = routine.Current;
			// Unity runs a yielded IEnumerator as a nested coroutine and waits for it, but here it
			// is not run and the routine goes on next frame.
			if (waitingFor is WaitForSeconds wait)
				resumeAt = Time.time + wait.seconds;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>The host's side: the scene's objects and the frame step.</summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		internal static int frame;

		/// <summary>Empties the scene, so that the host can build the next one.</summary>
		public static void Clear()
		{
			objects.Clear();
			SceneManager.requested = null;
		}

		public static void Step(float deltaTime)
		{
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (GameObject go in objects.ToArray())
				foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
				{
					// Unity runs every Awake in a loaded scene before any Start, but here each
					// behaviour gets Awake then Start before the next behaviour is visited, in
					// list order.
					if (go.activeInHierarchy && !behaviour.awoken)
					{
						behaviour.awoken = true;
						behaviour.Call("Awake");
					}
					if (!go.activeInHierarchy)
						continue;
					if (!behaviour.started)
					{
						behaviour.started = true;
						behaviour.Call("Start");
					}
					behaviour.Call("Update");
					foreach (Coroutine coroutine in behaviour.coroutines.ToArray())
						if (coroutine.frame < frame && !coroutine.Step())
							behaviour.coroutines.Remove(coroutine);
				}
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
	}

	public struct Quaternion
	{
		/// <summary>
		/// Unity's identity is the rotation (0,0,0,1), but this is an empty default struct.
		/// </summary>
		public static Quaternion identity;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Time
	{
		public static float deltaTime, time;
	}

	public static class Debug
	{
		public static bool isDebugBuild;
		public static void Log(object message) => Console.WriteLine(message);
	}

	public enum SystemLanguage { English, French, Russian, Unknown }

	public static class Application
	{
		public static bool isEditor;
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "LanleLia");
		public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		/// <summary>The language the program runs under (LANG), Unknown where it has none.</summary>
		public static SystemLanguage systemLanguage = Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(" (")[0], out SystemLanguage language) ? language : SystemLanguage.Unknown;
	}

	/// <summary>Mouse button 0 and the named buttons that the host sets for a frame.</summary>
	public static class Input
	{
		public static bool mouseButton0;
		public static HashSet<string> buttons = new HashSet<string>();
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseButton0;
		public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
		/// <summary>
		/// Unity's GetButtonDown is true only on the frame of the press, but here it equals
		/// GetButton and stays true while the name is in the set.
		/// </summary>
		public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName);
	}

	public class Texture2D : Object { }

	public class Sprite : Object { }

	public class Material : Object
	{
		public Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
		public Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Color color { get => colors.TryGetValue("_Color", out Color c) ? c : new Color(1, 1, 1); set => colors["_Color"] = value; }
		public void SetTexture(string name, Texture2D texture) => textures[name] = texture;
		public void SetTextureOffset(string name, Vector2 offset) => offsets[name] = offset;
		public void SetColor(string name, Color color) => colors[name] = color;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
		/// <summary>
		/// Unity defaults interactable and blocksRaycasts to true, but here both start false.
		/// </summary>
		public bool interactable, blocksRaycasts;
	}

	public class SerializeField : Attribute { }

	public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The scene last asked for, for the host to load.</summary>
		public static string requested;
		public static void LoadScene(string sceneName) => requested = sceneName;
		public static void LoadSceneAsync(string sceneName) => requested = sceneName;
	}
}
