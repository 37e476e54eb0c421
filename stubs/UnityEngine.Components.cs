// Stand-in for the Unity engine (UnityEngine), which cannot be had here: the components, the
// camera's frustum, colliders and raycasts, input, time and the engine's settings that the game uses.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, aspect = 16f / 9f, nearClipPlane = 0.3f, farClipPlane = 1000;

		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public static class GeometryUtility
	{
		// Left, right, bottom, top, near and far, each with its normal pointing into the frustum.
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Transform t = camera.transform;
			Vector3 p = t.position, f = t.forward, r = t.rotation * Vector3.right, u = t.rotation * Vector3.up;
			float tanV = MathF.Tan(camera.fieldOfView * MathF.PI / 360), tanH = tanV * camera.aspect;
			return new[]
			{
				new Plane(r + f * tanH, p), new Plane(-r + f * tanH, p), new Plane(u + f * tanV, p), new Plane(-u + f * tanV, p),
				new Plane(f, p + f * camera.nearClipPlane), new Plane(-f, p + f * camera.farClipPlane),
			};
		}

		// False only when the box lies wholly outside one of the planes.
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (Plane plane in planes)
			{
				Vector3 n = plane.normal, e = bounds.extents;
				var corner = bounds.center + new Vector3(n.x > 0 ? e.x : -e.x, n.y > 0 ? e.y : -e.y, n.z > 0 ? e.z : -e.z);
				if (plane.GetDistanceToPoint(corner) < 0)
					return false;
			}
			return true;
		}
	}

	public abstract class Collider : Component
	{
		public bool isTrigger;
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		// The world-space box that holds the rotated collider.
		public override Bounds bounds
		{
			get
			{
				Quaternion q = transform.rotation;
				Vector3 a = q * new Vector3(size.x, 0, 0), b = q * new Vector3(0, size.y, 0), c = q * new Vector3(0, 0, size.z);
				var extent = new Vector3(Math.Abs(a.x) + Math.Abs(b.x) + Math.Abs(c.x), Math.Abs(a.y) + Math.Abs(b.y) + Math.Abs(c.y), Math.Abs(a.z) + Math.Abs(b.z) + Math.Abs(c.z));
				return new Bounds(transform.position + q * center, extent);
			}
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// The nearest collider whose bounds the ray enters within maxDistance; one that holds the origin is not hit.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			float nearest = maxDistance;
			foreach (var c in Host.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>())
			{
				Bounds b = c.bounds;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					float o = ray.origin[i], d = ray.direction[i];
					if (d == 0)
					{
						if (o < b.min[i] || o > b.max[i])
							exit = -1;
						continue;
					}
					float t1 = (b.min[i] - o) / d, t2 = (b.max[i] - o) / d;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter >= 0 && enter <= exit && enter <= nearest)
				{
					nearest = enter;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1);
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1, maxDistance = 500;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}

	public class AnimationEvent
	{
		public string functionName;
		public float time;
	}

	public class AnimationClip : Object
	{
		public float length;
		public AnimationEvent[] events = new AnimationEvent[0];
	}

	// Plays its clip for the clip's length, sending each event's function to its object when its time comes.
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool isPlaying { get; private set; }
		float played;

		public bool Play()
		{
			played = 0;
			return isPlaying = clip != null;
		}

		public void Stop() { isPlaying = false; }

		internal void Advance(float deltaTime)
		{
			if (!isPlaying)
				return;
			float from = played;
			played += deltaTime;
			bool end = played >= clip.length;
			isPlaying = !end;
			foreach (var e in clip.events)
				if (e.time >= from && (e.time < played || end))
					gameObject.SendMessage(e.functionName);
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
	}

	// Falls under gravity.
	public class Rigidbody : Component
	{
		internal Vector3 velocity;
	}

	public enum KeyCode { Alpha1, Alpha2, Keypad1, Keypad2, F }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum Space { World, Self }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Host.down.Contains(key.ToString());
		public static bool GetKeyUp(KeyCode key) => Host.up.Contains(key.ToString());
		public static bool GetButtonDown(string buttonName) => Host.down.Contains(buttonName);
		public static bool GetButtonUp(string buttonName) => Host.up.Contains(buttonName);
		public static float GetAxis(string axisName) => Host.axes.TryGetValue(axisName, out float v) ? v : 0;
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// There are no scenes here: loading one records its name.
	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) { loadedLevelName = name; }
	}

	public static class Screen
	{
		public static bool lockCursor;
	}

	public static class RenderSettings
	{
		public static float fogDensity;
	}

	// A renderer's part: the gizmos draw nothing here.
	public static class Gizmos
	{
		public static Color color;

		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
