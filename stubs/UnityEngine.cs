// A plain stand-in for the Unity engine, which can't run here: only the types and members that the
// game's scripts and the example host call. The host (example/) builds the scenes, runs the frame
// loop and sets what the game reads each frame: the axis, the key, the clicked button, the typed
// text and the delta time.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
}

namespace UnityEngine
{
	public enum KeyCode { V }

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public Vector3 normalized { get { float length = magnitude; return length > 0 ? this * (1 / length) : new Vector3(0, 0, 0); } }

		public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator -(Vector3 a, Vector3 b) { return a + b * -1; }

		/// <summary>
		/// Moves the fraction t, held between 0 and 1, of the way from a to b.
		/// </summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return a + (b - a) * t;
		}
	}

	public struct Color
	{
		public float r, g, b;

		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }

		public static Color cyan { get { return new Color(0, 1, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	/// <summary>
	/// A blank placeholder: the game's art is not here.
	/// </summary>
	public class Material
	{
	}

	public class Transform
	{
		public Vector3 position;
		/// <summary>
		/// The size of the object's box, which the host's collisions use.
		/// </summary>
		public Vector3 localScale = new Vector3(1, 1, 1);

		public virtual void Translate(Vector3 translation) { position = position + translation; }
	}

	public class GameObject
	{
		/// <summary>
		/// The objects of the scene that is up; the host empties it when it puts up another scene.
		/// </summary>
		public static List<GameObject> scene = new List<GameObject>();

		public string tag;
		public Transform transform = new Transform();
		public List<Component> components = new List<Component>();

		public GameObject() { scene.Add(this); }

		public GameObject gameObject { get { return this; } }
		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }

		/// <summary>
		/// Returns null when no object of the scene has the tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return scene.Find(o => o.tag == tag); }

		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
	}

	public class MonoBehaviour : Component
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		/// <summary>
		/// Pushes a body of mass 1 for one frame.
		/// </summary>
		public virtual void AddForce(float x, float y, float z) { velocity = velocity + new Vector3(x, y, z) * Time.deltaTime; }
	}

	public class Renderer : Component
	{
		public Material material;
	}

	/// <summary>
	/// An orthographic camera: orthographicSize is half the height of the world that it shows.
	/// </summary>
	public class Camera : Component
	{
		public float orthographicSize = 10;

		public static Camera main { get { return (Camera)GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(Camera)); } }

		public virtual Vector3 ScreenToWorldPoint(Vector3 point)
		{
			float unitsPerPixel = 2 * orthographicSize / Screen.height;
			return transform.position + new Vector3((point.x - Screen.width / 2f) * unitsPerPixel, (point.y - Screen.height / 2f) * unitsPerPixel, point.z);
		}
	}

	public class Collision
	{
		public GameObject gameObject;

		public Collision(GameObject other) { gameObject = other; }

		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	}

	public static class Screen
	{
		public static int width = 1600;
		public static int height = 900;
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Input
	{
		public static float vertical;
		public static KeyCode? keyDown;

		public static float GetAxis(string axisName) { return axisName == "Vertical" ? vertical : 0; }

		public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
	}

	public static class Application
	{
		public static int loadedLevel;
		/// <summary>
		/// The scene that LoadLevel asked for, which the host puts up after the frame; -1 when none.
		/// </summary>
		public static int levelToLoad = -1;

		public static void LoadLevel(int index) { levelToLoad = index; }
	}

	/// <summary>
	/// Kept in memory for as long as the program runs.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return values.TryGetValue(key, out object value) && value is int number ? number : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return values.TryGetValue(key, out object value) && value is string text ? text : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		/// <summary>
		/// From min up to, but not including, max.
		/// </summary>
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	public class GUISkin
	{
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
	}

	/// <summary>
	/// Draws nothing: it keeps what the frame's labels and buttons show, in shown, and answers with
	/// the host's click and typed text.
	/// </summary>
	public static class GUI
	{
		public static GUISkin skin;
		public static List<string> shown = new List<string>();
		public static string clicked;
		public static string typed;

		public static void Label(Rect position, string text) { shown.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { shown.Add(text); }

		public static bool Button(Rect position, string text)
		{
			shown.Add("[" + text + "]");
			return text == clicked;
		}

		public static string TextField(Rect position, string text) { return typed ?? text; }
	}
}
