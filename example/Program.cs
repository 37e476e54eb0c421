// The start: does Unity's part with the real classes of src/ (builds the scenes, feeds input, runs
// frames) for a short walk through the game, and prints what the game did.
using System;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Places a new object at world (x, 0, z), under parent when one is given, and returns the
	/// component T added to it; y is always 0 in this walk.
	/// </summary>
	static T Make<T>(string name, float x, float z, Component parent = null) where T : Component, new()
	{
		var g = new GameObject(name);
		g.transform.parent = parent?.transform;
		g.transform.position = new Vector3(x, 0, z);
		return g.AddComponent<T>();
	}

	/// <summary>
	/// An inactive child, for things the game switches on later, such as held items and fountain
	/// stages.
	/// </summary>
	static GameObject Hidden(string name, Component parent)
	{
		var g = new GameObject(name);
		g.transform.parent = parent.transform;
		g.SetActive(false);
		return g;
	}

	static void Run(float seconds)
	{
		// One 0.1-second frame per tenth of a second, rounded: 1.5 gives 15 frames and 2 gives 20.
		for (int i = 0; i < Math.Round(seconds / 0.1f); i++)
			Host.Frame(0.1f);
	}

	// Where the player's walk takes it, looking ahead along +z.
	static void WalkTo(Player player, float x, float z)
	{
		// The player is moved at once, not walked; the frame after the move lets Update and the
		// trigger checks see the new place.
		player.transform.position = new Vector3(x, 0, z);
		Run(0.1f);
	}

	static void Main()
	{
		new GameObject("Menu").AddComponent<SelectGameType>();
		// A release counts only for the next frame, since Frame clears the input sets at its end.
		Host.Release("Alpha1");
		Run(0.1f);
		Console.WriteLine("Menu, key 1: level loaded: " + Application.loadedLevelName);
		// Clear drops the menu and resets loadedLevelName, so the last print shows only what the
		// game itself loads later.
		Host.Clear();

		var player = Make<Player>("Player", 0, 0);
		player.gameObject.tag = "Player";
		player.gameObject.AddComponent<BoxCollider>();
		player.m = player.gameObject.AddComponent<Renderer>();
		Make<Animator>("Model", 0, 0, player);
		Make<Camera>("Camera", 0, 0, player).gameObject.tag = "MainCamera";
		player.theObject = Hidden("HeldOrb", player);
		player.theIdol1 = Hidden("HeldIdol1", player);
		player.theIdol2 = Hidden("HeldIdol2", player);
		var ef = player.ef = Make<EvilFountain>("EvilFountain", 0, 20);
		ef.stage1 = Hidden("Stage1", ef);
		ef.stage2 = Hidden("Stage2", ef);
		ef.stage3 = Hidden("Stage3", ef);

		var orb = Make<PickUpObject>("Orb", 0, 5);
		Make<BoxCollider>("_orb", 0, 5, orb);
		orb.player = player;
		var door = Make<Door>("Door", 0, 10).gameObject.AddComponent<Animation>();
		door.clip = new AnimationClip { length = 1.5f };
		orb.door = door.gameObject;
		for (int i = 0; i < 2; i++)
		{
			var idol = Make<Idol>("Idol" + (i + 1), 6 - 12 * i, 12);
			idol.gameObject.AddComponent<BoxCollider>();
			idol.player = player;
			idol.first = i == 0;
		}
		var pedestal = Make<Pedestal>("Pedestal", 0, 16);
		var area = pedestal.gameObject.AddComponent<BoxCollider>();
		area.isTrigger = true;
		// A 3-unit trigger box: the player's default 1-unit box at z = 16 lies inside it, so both
		// objects receive trigger messages.
		area.size = new Vector3(3, 3, 3);
		pedestal.player = player;
		pedestal.tokens = new[] { Hidden("Token", pedestal) };
		pedestal.ges = new[] { Make<GlowEffect>("Glow1", 0, 0), Make<GlowEffect>("Glow2", 0, 0) };

		// This puts the player 1.5 units short of the orb at z = 5, facing it along +z; each idol
		// below is likewise 1.5 short at z = 12.
		WalkTo(player, 0, 3.5f);
		Host.Release("Fire1");
		Run(0.1f);
		Console.WriteLine("Orb taken: " + player.aquiredObject + ", door opening: " + door.isPlaying);
		foreach (var (x, name) in new[] { (6f, "First"), (-6f, "Second") })
		{
			WalkTo(player, x, 10.5f);
			Host.Release("Fire1");
			Run(0.1f);
			Console.WriteLine(name + " idol taken: " + player.aquiredIdol1 + "/" + player.aquiredIdol2 + ", fountain stages 2/3 on: " + ef.stage2.activeSelf + "/" + ef.stage3.activeSelf);
		}

		WalkTo(player, 0, 16);
		Host.Press("Fire1");
		Run(0.1f);
		Console.WriteLine("Fire1 at the pedestal: held items shown: " + player.theObject.activeSelf + ", tokens shown: " + pedestal.tokens[0].activeSelf);
		// After 15 frames the glows and the fade are read; 20 more frames follow before the level
		// name is read.
		Run(1.5f);
		Console.WriteLine("Glow on: " + pedestal.ges[0].enabled + ", fading to black: " + player.end);
		Run(2);
		Console.WriteLine("Level loaded: " + Application.loadedLevelName);
	}
}
