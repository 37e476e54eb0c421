/*
 * Base class for the tests: it resets the shared Host before each test and provides builders for
 * players, cameras, fountains and triggers. It also drives time as fixed-length frames, so tests
 * give durations in seconds.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene and builds the objects a scene would hold.</summary>
public abstract class Scene
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each test starts from a cleared host.
	/// </summary>
	protected Scene() { Host.Clear(); }

	protected static T Make<T>(string name, float x = 0, float y = 0, float z = 0, Component parent = null) where T : Component, new()
	{
		var g = new GameObject(name);
		// A null parent leaves the object at the root. The position is set after parenting, so it
		// is a world position.
		g.transform.parent = parent?.transform;
		g.transform.position = new Vector3(x, y, z);
		return g.AddComponent<T>();
	}

	protected static T Trigger<T>(string name, float size, float x = 0, float y = 0, float z = 0) where T : Component, new()
	{
		var c = Make<T>(name, x, y, z);
		var box = c.gameObject.AddComponent<BoxCollider>();
		box.isTrigger = true;
		// Size is the box's edge length, so 4 reaches 2 units on each side of the centre.
		box.size = Vector3.one * size;
		return c;
	}

	protected static GameObject Hidden(string name, Component parent)
	{
		var g = new GameObject(name);
		g.transform.parent = parent.transform;
		// Starts inactive so tests can assert that a script activates it.
		g.SetActive(false);
		return g;
	}

	protected static Camera MakeCamera(Component parent = null)
	{
		var camera = Make<Camera>("Camera", 0, 0, 0, parent);
		// The MainCamera tag is what Camera.main looks up.
		camera.gameObject.tag = "MainCamera";
		return camera;
	}

	protected static EvilFountain MakeFountain()
	{
		var ef = Make<EvilFountain>("EvilFountain");
		ef.stage1 = Hidden("Stage1", ef);
		ef.stage2 = Hidden("Stage2", ef);
		ef.stage3 = Hidden("Stage3", ef);
		return ef;
	}

	// The player at the origin looking along +z, with its Animator, its camera and its held items.
	protected static Player MakePlayer()
	{
		var p = Make<Player>("Player");
		p.gameObject.tag = "Player";
		p.gameObject.AddComponent<BoxCollider>();
		p.m = p.gameObject.AddComponent<Renderer>();
		Make<Animator>("Model", 0, 0, 0, p);
		MakeCamera(p);
		p.theObject = Hidden("HeldOrb", p);
		p.theIdol1 = Hidden("HeldIdol1", p);
		p.theIdol2 = Hidden("HeldIdol2", p);
		p.twirls = new[] { Make<TwirlEffect>("Twirl1"), Make<TwirlEffect>("Twirl2") };
		p.twirls[0].enabled = p.twirls[1].enabled = false;
		p.ef = MakeFountain();
		return p;
	}

	/// <summary>
	/// Reads "Speed" from the first Animator found among the player's children, the Model child.
	/// </summary>
	protected static float Speed(Player p) => p.GetComponentInChildren<Animator>().GetFloat("Speed");

	protected static float Alpha(Component c) => c.renderer.material.color.a;

	protected static void Run(float seconds, float step = 0.1f)
	{
		// Rounding keeps a quotient such as 3.8f / 0.1f, which float division may not give as
		// exactly 38, at 38 frames.
		for (int i = 0; i < Math.Round(seconds / step); i++)
			Host.Frame(step);
	}

	/// <summary>
	/// The press and release both land before the single 0.1 s frame.
	/// </summary>
	protected static void Tap(string button)
	{
		Host.Press(button);
		Host.Release(button);
		Host.Frame(0.1f);
	}
}
