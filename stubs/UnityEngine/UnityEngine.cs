// A plain stand-in for the Unity engine, not Unity itself. It holds only what the scripts call,
// and what a scene and Unity's player loop would do for them; the host (the example, the tests)
// builds the objects, sets Input, Screen and Time, and calls Application.RunFrame.
// How plain it is:
// - Transforms: a parent moves its children (position = parent's position + localPosition);
//   parent rotation and scale are not applied. Euler angles are kept as set; Rotate adds to them.
//   Translate moves along the local axes turned by the transform's own yaw (yaw 90 turns +x
//   into -z). InverseTransformPoint(p) is p less position.
// - Camera: orthographic, no rotation, looking along +z; the viewport (0..1 each way) spans
//   2 x orthographicSize high and that times Screen.width / Screen.height wide, around the
//   camera's position. Camera.main is the level's first camera.
// - Physics.Raycast: the nearest BoxCollider (an axis-aligned box of size around its transform's
//   position) that the ray enters; the hit's point is where it enters.
// - GUI: Button is true when a touch ends inside its rect in that frame (GUI y runs down from the
//   top, touch y up from the bottom). DrawTexture and Button add a line to GUI.drawn.
// - Application.LoadLevel only records the name; loading a level is the host's part.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public struct Vector2 {
		public float x;
		public float y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() { return string.Format("({0:0.#}, {1:0.#}, {2:0.#}, {3:0.#})", x, y, width, height); }
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Vector3 point;
		public Transform transform;
	}

	public class GameObject {
		// The loaded level's objects, in the order they were made; the host clears it to drop a level.
		public static List<GameObject> all = new List<GameObject>();
		public string name;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		internal static List<T> FindAll<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (GameObject gameObject in all) {
				foreach (Component component in gameObject.components) {
					if (component is T) {
						found.Add((T)component);
					}
				}
			}
			return found;
		}
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public Component GetComponent(Type type) {
			foreach (Component component in gameObject.components) {
				if (type.IsInstanceOfType(component)) {
					return component;
				}
			}
			return null;
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localEulerAngles;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform Find(string name) {
			foreach (Transform child in Children()) {
				if (child.gameObject.name == name) {
					return child;
				}
			}
			return null;
		}

		public Transform GetChild(int index) {
			return Children()[index];
		}

		List<Transform> Children() {
			return GameObject.FindAll<Transform>().FindAll(t => t.parent == this);
		}

		public void Translate(float x, float y, float z) {
			double yaw = localEulerAngles.y * Math.PI / 180;
			float cos = (float)Math.Cos(yaw);
			float sin = (float)Math.Sin(yaw);
			localPosition = localPosition + new Vector3(x * cos + z * sin, y, z * cos - x * sin);
		}

		public void Rotate(float x, float y, float z) {
			localEulerAngles = localEulerAngles + new Vector3(x, y, z);
		}

		public Vector3 InverseTransformPoint(Vector3 point) {
			return point - position;
		}
	}

	public class Camera : Component {
		public float orthographicSize;

		public static Camera main { get { return GameObject.FindAll<Camera>()[0]; } }

		public Ray ViewportPointToRay(Vector3 point) {
			float height = 2 * orthographicSize;
			float width = height * Screen.width / Screen.height;
			Vector3 origin = transform.position + new Vector3((point.x - .5f) * width, (point.y - .5f) * height, 0);
			return new Ray(origin, new Vector3(0, 0, 1));
		}
	}

	public class BoxCollider : Component {
		public Vector3 size;
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (BoxCollider box in GameObject.FindAll<BoxCollider>()) {
				Vector3 centre = box.transform.position;
				float enter = float.NegativeInfinity;
				float exit = float.PositiveInfinity;
				if (Slab(ray.origin.x, ray.direction.x, centre.x, box.size.x, ref enter, ref exit)
					&& Slab(ray.origin.y, ray.direction.y, centre.y, box.size.y, ref enter, ref exit)
					&& Slab(ray.origin.z, ray.direction.z, centre.z, box.size.z, ref enter, ref exit)
					&& enter >= 0 && enter < nearest) {
					nearest = enter;
					hit.point = ray.origin + new Vector3(ray.direction.x * enter, ray.direction.y * enter, ray.direction.z * enter);
					hit.transform = box.transform;
				}
			}
			return hit.transform != null;
		}

		// Narrows enter..exit to the stretch of the ray between the box's two faces on one axis.
		static bool Slab(float origin, float direction, float centre, float size, ref float enter, ref float exit) {
			float min = centre - size / 2;
			float max = centre + size / 2;
			if (direction == 0) {
				return origin >= min && origin <= max;
			}
			float t1 = (min - origin) / direction;
			float t2 = (max - origin) / direction;
			enter = Math.Max(enter, Math.Min(t1, t2));
			exit = Math.Min(exit, Math.Max(t1, t2));
			return enter <= exit;
		}
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static List<KeyCode> keysHeld = new List<KeyCode>();
		public static List<string> buttonsDown = new List<string>();

		public static bool GetKey(KeyCode key) {
			return keysHeld.Contains(key);
		}

		public static bool GetButtonDown(string buttonName) {
			return buttonsDown.Contains(buttonName);
		}
	}

	public static class Screen {
		public static int width;
		public static int height;
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
	}

	public static class Mathf {
		public static float Clamp(float value, float min, float max) {
			return value < min ? min : (value > max ? max : value);
		}

		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * Clamp(t, 0, 1);
		}

		// Like Lerp, but takes the shortest way across 0/360.
		public static float LerpAngle(float a, float b, float t) {
			float delta = (b - a) % 360;
			if (delta > 180) {
				delta -= 360;
			} else if (delta < -180) {
				delta += 360;
			}
			return Lerp(a, a + delta, t);
		}
	}

	public static class Application {
		public static string loadedLevelName;

		public static void LoadLevel(string name) {
			loadedLevelName = name;
		}

		// One frame of Unity's player loop: advances Time, sends Start once before a behaviour's
		// first Update, then Update to every MonoBehaviour, then OnGUI.
		public static void RunFrame() {
			Time.time += Time.deltaTime;
			GUI.drawn.Clear();
			List<MonoBehaviour> behaviours = GameObject.FindAll<MonoBehaviour>();
			foreach (MonoBehaviour behaviour in behaviours) {
				if (!behaviour.started) {
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				Send(behaviour, "Update");
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				Send(behaviour, "OnGUI");
			}
		}

		static void Send(MonoBehaviour behaviour, string message) {
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				method.Invoke(behaviour, null);
			}
		}
	}

	public class Texture2D {
		public string name;
	}

	public class GUIStyle {
	}

	public class GUISkin {
		public GUIStyle button = new GUIStyle();
	}

	public static class GUI {
		// What GUI drew in the current frame, a line each: the texture's name or the button's text, with the rect.
		public static List<string> drawn = new List<string>();

		public static void DrawTexture(Rect position, Texture2D image) {
			drawn.Add(image.name + " " + position);
		}

		public static bool Button(Rect position, string text, GUIStyle style) {
			drawn.Add(text + " " + position);
			foreach (Touch touch in Input.touches) {
				float guiY = Screen.height - touch.position.y;
				if (touch.phase == TouchPhase.Ended && touch.position.x >= position.x && touch.position.x <= position.x + position.width
					&& guiY >= position.y && guiY <= position.y + position.height) {
					return true;
				}
			}
			return false;
		}
	}

	public class AudioSource : Component {
		public float volume = 1;
		public float pitch = 1;
	}

	public class Animator : Component {
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string name, float value) {
			floats[name] = value;
		}

		public float GetFloat(string name) {
			float value;
			floats.TryGetValue(name, out value);
			return value;
		}
	}
}
