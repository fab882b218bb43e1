// Stand-in for the Unity engine (namespace UnityEngine), which can't run here: only the members
// these scripts call, plus EngineLoop, which plays the engine's frame loop for the example and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public string name;
	bool destroyed;

	// False for null and for a destroyed object, or a component of one.
	public static implicit operator bool(Object o) {
		return (object)o != null && !o.destroyed && !(o is Component c && c.gameObject.destroyed);
	}

	public static void Destroy(Object o) {
		o.destroyed = true;
		GameObject.all.Remove(o as GameObject);
	}

	public static void DestroyObject(Object o) { Destroy(o); }

	public static Object Instantiate(Object original) {
		GameObject g = (GameObject)original;
		return new GameObject(g.name) { tag = g.tag };
	}
}

public class GameObject : Object {
	internal static List<GameObject> all = new List<GameObject>();
	List<Component> components = new List<Component>();
	public string tag = "Untagged";
	public bool active = true;
	public Transform transform;

	public GameObject(string name) {
		this.name = name;
		all.Add(this);
		transform = AddComponent<Transform>();
	}

	public GameObject gameObject { get { return this; } }

	public bool activeInHierarchy {
		get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
	}

	public void SetActive(bool value) { active = value; }

	public void SetActiveRecursively(bool value) {
		active = value;
		foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(value);
	}

	public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

	public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

	public Component AddComponent(Type type) {
		Component c = (Component)Activator.CreateInstance(type);
		c.gameObject = this;
		c.name = name;
		components.Add(c);
		if (c is MonoBehaviour b) EngineLoop.behaviours.Add(b);
		return c;
	}

	// Both finds look at objects that are active in the hierarchy only.
	public static GameObject Find(string name) {
		return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	public static GameObject[] FindGameObjectsWithTag(string tag) {
		return all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }
}

public class Transform : Component {
	internal List<Transform> children = new List<Transform>();
	Transform parentTransform;

	public Transform parent {
		get { return parentTransform; }
		set {
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}
	}
}

public class MonoBehaviour : Component {
	internal bool started;

	internal object Send(string methodName) {
		MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		return m == null ? null : m.Invoke(this, null);
	}

	public void Invoke(string methodName, float time) {
		EngineLoop.routines.Add(new EngineLoop.Routine { owner = this, name = methodName, steps = CallLater(methodName), due = Time.time + time });
	}

	IEnumerator CallLater(string methodName) {
		Send(methodName);
		yield break;
	}

	// Runs the coroutine up to its first yield at once, as the engine does.
	public void StartCoroutine(string methodName) {
		EngineLoop.Routine r = new EngineLoop.Routine { owner = this, name = methodName, steps = (IEnumerator)Send(methodName) };
		EngineLoop.routines.Add(r);
		EngineLoop.Step(r);
	}

	public void StopCoroutine(string methodName) {
		EngineLoop.routines.RemoveAll(r => r.owner == this && r.name == methodName);
	}
}

public class WaitForSeconds {
	public float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

/// <summary>
/// The engine's loop. Each frame advances Time.time, calls Start once on each behaviour newly
/// active, calls Update on the active ones, then runs the Invokes and coroutine steps that are due.
/// </summary>
public static class EngineLoop {
	public const float frameTime = 0.125f;
	internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
	internal static List<Routine> routines = new List<Routine>();

	internal class Routine {
		public MonoBehaviour owner;
		public string name;
		public IEnumerator steps;
		public float due;
	}

	/// <summary>Runs frames until the given seconds have passed, and always at least one.</summary>
	public static void Run(float seconds) {
		float end = Time.time + seconds;
		do {
			Time.time += frameTime;
			foreach (MonoBehaviour b in Active().Where(b => !b.started)) {
				b.started = true;
				b.Send("Start");
			}
			foreach (MonoBehaviour b in Active()) b.Send("Update");
			foreach (Routine r in routines.ToArray()) {
				if (routines.Contains(r) && r.due <= Time.time && r.owner) Step(r);
			}
		} while (Time.time < end);
	}

	static MonoBehaviour[] Active() {
		return behaviours.Where(b => b && b.gameObject.activeInHierarchy).ToArray();
	}

	internal static void Step(Routine r) {
		if (r.steps.MoveNext()) {
			r.due = Time.time + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
		} else {
			routines.Remove(r);
		}
	}
}

public static class Time {
	public static float time;
}

public static class Random {
	static System.Random random = new System.Random();
	// The max is exclusive, as in the engine's int form.
	public static int Range(int min, int max) { return random.Next(min, max); }
}

public static class Mathf {
	public static float Abs(float f) { return Math.Abs(f); }
}

public record struct Color(float r, float g, float b, float a) {
	public static Color white { get { return new Color(1, 1, 1, 1); } }
	public static Color red { get { return new Color(1, 0, 0, 1); } }
}

public static class Debug {
	public static void Log(object message) { Console.WriteLine(message); }
}

public class Camera : Component {
	public static Camera mainCamera;
	public float fov = 60;
}

public class Light : Component {
	public float intensity = 1;
}

public class Material : Object { }

public static class RenderSettings {
	public static Material skybox;
}

// Kept in memory for the run.
public static class PlayerPrefs {
	static Dictionary<string, object> prefs = new Dictionary<string, object>();
	public static int GetInt(string key, int defaultValue) { return prefs.TryGetValue(key, out object v) ? (int)v : defaultValue; }
	public static void SetInt(string key, int value) { prefs[key] = value; }
	public static float GetFloat(string key, float defaultValue) { return prefs.TryGetValue(key, out object v) ? (float)v : defaultValue; }
	public static void SetFloat(string key, float value) { prefs[key] = value; }
}

public class AudioSource : Component {
	public void Play() { Console.WriteLine("AudioSource.Play " + name); }
}

public class Animation : Component {
	public void Play(string animation) { Console.WriteLine("Animation.Play " + animation); }
}

}
