// Stand-in for the Unity engine (UnityEngine), which cannot be had here: objects, components,
// messages, transforms and the host's part (Host: a frame loop, input and an empty scene).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy(Object obj, float t = 0) { Host.destroys.Add((obj, Host.time + t)); }
		public static void DestroyObject(Object obj) { Destroy(obj); }

		/// <summary>
		/// Only GameObjects can be copied here, since any other Object fails the cast, whereas
		/// Unity's Instantiate also takes a component and copies its whole object.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			var g = Clone((GameObject)original, null);
			g.name = original.name + "(Clone)";
			return g;
		}

		static GameObject Clone(GameObject source, Transform parent)
		{
			var g = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			g.transform.position = source.transform.position;
			g.transform.rotation = source.transform.rotation;
			g.transform.parent = parent;
			foreach (var c in source.components.Where(c => !(c is Transform)))
			{
				// A shallow copy: references held inside the copy still point to the originals,
				// unlike Unity, which points references within the copied hierarchy at their
				// copies.
				var k = (Component)c.MemberwiseClone();
				k.gameObject = g;
				if (k is MonoBehaviour b) b.started = false;
				if (k is Renderer r) r.material = new Material { color = r.material.color };
				g.components.Add(k);
			}
			foreach (var child in source.transform.children)
				Clone(child.gameObject, g.transform);
			return g;
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null ? b.destroyed : b is null && a.destroyed);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.scene.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Collider collider => GetComponent<Collider>();
		/// <summary>
		/// Only sets the flag; unlike Unity, no OnEnable or OnDisable is called.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public bool CompareTag(string t) => tag == t;

		public static GameObject FindGameObjectWithTag(string t) => Host.scene.Find(g => g.tag == t && g.activeInHierarchy);

		// Like Unity's serializer, fills null public strings with "" and null public arrays with empty ones.
		public T AddComponent<T>() where T : Component, new()
		{
			// Unlike Unity's AddComponent, no Awake or OnEnable runs here, and Host.Frame calls
			// only Start and Update, so Start on the next frame is a behaviour's first call.
			var c = new T { gameObject = this };
			foreach (var f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.GetValue(c) == null && f.FieldType == typeof(string))
					f.SetValue(c, "");
				else if (f.GetValue(c) == null && f.FieldType.IsArray)
					f.SetValue(c, System.Array.CreateInstance(f.FieldType.GetElementType(), 0));
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>() where T : Component => GetComponentsInChildren<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			if (!activeInHierarchy)
				return new T[0];
			return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Require(Deliver(methodName, value), methodName, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessageUpwards(string methodName, object value = null)
		{
			bool found = false;
			for (var t = transform; t != null; t = t.parent)
				found |= t.gameObject.Deliver(methodName, value);
			Require(found, methodName, SendMessageOptions.RequireReceiver);
		}

		static void Require(bool found, string methodName, SendMessageOptions options)
		{
			if (!found && options == SendMessageOptions.RequireReceiver)
				System.Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		// Calls the method, private ones too, on each MonoBehaviour of this object.
		internal bool Deliver(string methodName, object value)
		{
			bool found = false;
			foreach (var c in components.OfType<MonoBehaviour>().ToArray())
				found |= Host.Call(c, methodName, value);
			return found;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();
		public Collider collider => GetComponent<Collider>();

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() where T : Component => gameObject.GetComponentsInChildren<T>();
		public bool CompareTag(string t) => gameObject.CompareTag(t);
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessageUpwards(string methodName) { gameObject.SendMessageUpwards(methodName); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			var r = new Host.Routine { owner = this, it = routine };
			Host.routines.Add(r);
			Host.Step(r);
		}
	}

	public class Transform : Component
	{
		internal Vector3 localPos;
		public Quaternion localRotation = Quaternion.identity;
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();

		/// <summary>
		/// No scale here: unlike Unity, a parent's scale never stretches its children's positions.
		/// </summary>
		public Vector3 position
		{
			get => parentT == null ? localPos : parentT.position + parentT.rotation * localPos;
			set => localPos = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
		}

		public Quaternion rotation
		{
			get => parentT == null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get => parentT;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentT?.children.Remove(this);
				parentT = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform GetChild(int index) => children[index];
		public Transform FindChild(string childName) => children.Find(c => c.gameObject.name == childName);
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
		public void Translate(Vector3 translation, Space relativeTo) { position += relativeTo == Space.Self ? rotation * translation : translation; }
	}

	// The host's part, which Unity's player does: the scene, input for the next frame and the frame loop.
	public static class Host
	{
		internal class Routine { public MonoBehaviour owner; public IEnumerator it; public float wake; public int frame; }

		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<(Object obj, float at)> destroys = new List<(Object, float)>();
		internal static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static float time;
		static int frameCount;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// Empties the scene and resets time, input and the engine's settings.
		public static void Clear()
		{
			scene.Clear();
			routines.Clear();
			destroys.Clear();
			touching.Clear();
			down.Clear();
			up.Clear();
			axes.Clear();
			time = 0;
			Time.timeScale = 1;
			RenderSettings.fogDensity = 0;
			Application.loadedLevelName = null;
			Screen.lockCursor = false;
		}

		// A key (by its KeyCode name) or a button pressed or released in the next frame; an axis held until set again.
		public static void Press(string keyOrButton) { down.Add(keyOrButton); }
		public static void Release(string keyOrButton) { up.Add(keyOrButton); }
		public static void Axis(string axisName, float value) { axes[axisName] = value; }

		// Runs one frame of the given length in seconds, before timeScale.
		public static void Frame(float seconds)
		{
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			var live = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
			var behaviours = live.OfType<MonoBehaviour>().ToList();
			foreach (var b in behaviours.Where(b => b.enabled && !b.started))
			{
				b.started = true;
				Call(b, "Start", null);
			}
			// Bodies fall with no collisions, unlike Unity, where colliders stop them, and they
			// move once per frame rather than on a fixed timestep.
			foreach (var r in live.OfType<Rigidbody>())
			{
				r.velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
				r.transform.position += r.velocity * Time.deltaTime;
			}
			// Unlike Unity, trigger messages here need no Rigidbody on either object.
			Triggers(live.OfType<Collider>().ToList());
			foreach (var b in behaviours)
				if (b.enabled && b.gameObject.activeInHierarchy)
					Call(b, "Update", null);
			foreach (var r in routines.ToArray())
				if (r.owner == null || !r.owner.gameObject.activeInHierarchy)
					routines.Remove(r);
				else if (r.frame < frameCount && time >= r.wake)
					Step(r);
			foreach (var a in live.OfType<Animation>())
				a.Advance(Time.deltaTime);
			foreach (var d in destroys.ToArray())
				if (d.at <= time)
				{
					destroys.Remove(d);
					Remove(d.obj);
				}
			down.Clear();
			up.Clear();
		}

		internal static void Step(Routine r)
		{
			r.frame = frameCount;
			if (!r.it.MoveNext())
				routines.Remove(r);
			else
				r.wake = time + (r.it.Current is WaitForSeconds w ? w.seconds : 0);
		}

		internal static bool Call(Component c, string methodName, object value)
		{
			var m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return false;
			m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			return true;
		}

		// Trigger messages go to both objects: Enter on the first frame of overlap, Stay on each, Exit after.
		static void Triggers(List<Collider> colliders)
		{
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].bounds.Intersects(colliders[j].bounds))
						now.Add((colliders[i], colliders[j]));
			foreach (var p in now)
			{
				if (!touching.Contains(p))
					Both(p, "OnTriggerEnter");
				Both(p, "OnTriggerStay");
			}
			foreach (var p in touching)
				if (!now.Contains(p) && p.Item1 != null && p.Item2 != null)
					Both(p, "OnTriggerExit");
			touching = now;
		}

		static void Both((Collider a, Collider b) p, string message)
		{
			p.a.gameObject.Deliver(message, p.b);
			p.b.gameObject.Deliver(message, p.a);
		}

		static void Remove(Object o)
		{
			if (o is GameObject g)
			{
				foreach (var child in g.transform.children.ToArray())
					Remove(child.gameObject);
				g.transform.parentT?.children.Remove(g.transform);
				scene.Remove(g);
				foreach (var c in g.components)
					c.destroyed = true;
			}
			else if (o is Component c)
				c.gameObject.components.Remove(c);
			o.destroyed = true;
		}
	}
}
