/*
 * Runs one xUnit fact per job of the game. Each fact builds a small scene with the Scene base
 * class's helpers and the builders at the end of this class. It then drives input and frames
 * through Host and asserts on the game components' fields and on the engine state the stubs
 * record, such as loadedLevelName, fogDensity, timeScale and lockCursor. The builders are chained:
 * MakeScale starts from MakeElevator, which starts from MakePlayer, so the scale scene also holds
 * the player, its fountain and the elevator. Host keeps the scene, time and input in static fields
 * that every fact shares; xUnit runs the methods of one class one after another.
 */
using UnityEngine;
using Xunit;

/// <summary>One test for each job of the game.</summary>
public class JobTests : Scene
{
	[Fact]
	public void MenuKeyOneLoadsScene2AndKeyTwoScene1()
	{
		Make<SelectGameType>("Menu");
		Tap("Alpha1");
		Assert.Equal("Scene2", Application.loadedLevelName);
		// LoadLevel only records a name, so the second tap overwrites it; a keypad key is checked
		// as well as the number row.
		Tap("Keypad2");
		Assert.Equal("Scene1", Application.loadedLevelName);
	}

	[Fact]
	public void PlayerLocksCursorMovesByAxesFreezesAndFades()
	{
		var p = MakePlayer();
		Host.Axis("Vertical", 1);
		Host.Axis("Horizontal", -0.5f);
		Run(0.1f);
		// The flag is cleared after Start has run, so the next assertion shows the player locks
		// the cursor again in a later frame, not only on start.
		Screen.lockCursor = false;
		Run(0.1f);
		Assert.True(Screen.lockCursor);
		Assert.Equal(1, Speed(p));
		Assert.Equal(-0.5f, p.GetComponentInChildren<Animator>().GetFloat("Strafe"));
		p.SendMessage("Freeze");
		Run(0.1f);
		Assert.Equal(0, Speed(p));
		p.SendMessage("Unfreeze");
		// f is read after Unfreeze and compared after 2.1 seconds, which shows it changes over
		// that time yet stays within 0..1.5.
		float f = p.f;
		Run(2.1f);
		Assert.Equal(1, Speed(p));
		Assert.NotEqual(f, p.f);
		Assert.InRange(p.f, 0, 1.5f);
		p.End();
		Run(3);
		// The stub's material starts white, so red below 0.1 after 3 seconds shows a fade toward
		// black.
		Assert.True(p.m.material.color.r < 0.1f);
	}

	[Fact]
	public void GazeActivatesEyesWithin6AndLooksAtEnemiesWithin10()
	{
		MakePlayer();
		var figure = Make<Eyecontact>("Figure", 0, 0, 8);
		figure.gameObject.AddComponent<BoxCollider>();
		// The eyes sit 0.5 nearer than the figure and move with it: at 7.5 at first, and at 4.5
		// once the figure is at z = 5.
		Make<BoxCollider>("Eyes", 0, 0, 7.5f, figure).gameObject.tag = "Eyes";
		Run(0.1f);
		Assert.False(figure.hasRun);
		figure.transform.position = new Vector3(0, 0, 5);
		Run(0.1f);
		Assert.True(figure.hasRun);
		// The figure is switched off so its colliders leave the raycasts, which skip inactive
		// objects; at z = 5 it would be hit before the enemy's body at 8.5.
		figure.gameObject.SetActive(false);
		var enemy = Make<Eyecontact>("Enemy", 0, 0, 9);
		enemy.behaviour = Eyecontact.Behaviours.LookWhenNotEyeContact;
		Make<BoxCollider>("Body", 0, 0, 8.5f, enemy).gameObject.tag = "Enemy";
		Run(0.1f);
		Assert.True(enemy.hasRun);
	}

	[Fact]
	public void FigureTurnsToCameraOnceAndSnapsBackOutOfView()
	{
		var camera = MakeCamera();
		var figure = Make<Eyecontact>("Figure", 0, 0, 5);
		figure.gameObject.AddComponent<BoxCollider>();
		Run(0.1f);
		figure.SendMessage("Activate");
		Run(10, 1);
		Assert.True(figure.transform.forward.z < -0.9f);
		// Euler(0, 180, 0) turns the camera to face -z, which puts the figure at z = 5 behind it.
		camera.transform.rotation = Quaternion.Euler(0, 180, 0);
		Run(0.1f);
		Assert.True(figure.transform.forward.z > 0.99f);
		camera.transform.rotation = Quaternion.identity;
		figure.SendMessage("Activate");
		Run(10, 1);
		// A second Activate after the snap back leaves the figure facing +z, so the turn happens
		// only once.
		Assert.True(figure.transform.forward.z > 0.99f);
	}

	[Fact]
	public void ViewCheckTestsColliderBoundsAgainstFrustum()
	{
		var camera = MakeCamera();
		var box = Make<BoxCollider>("Box", 0, 0, 5);
		Assert.True(ViewCheck.IsInCamView(camera, box.gameObject));
		box.transform.position = new Vector3(0, 0, -5);
		Assert.False(ViewCheck.IsInCamView(camera, box.gameObject));
		box.transform.position = new Vector3(7, 0, 5);
		// With the default 60-degree field and 16:9 aspect, the half-width of the view at z = 5 is
		// 5 × tan 30° × 16/9 ≈ 5.13. A unit box spanning x 6.5..7.5 is therefore outside, while
		// the 4-unit box spanning 5..9 reaches in.
		Assert.False(ViewCheck.IsInCamView(camera, box.gameObject));
		box.size = Vector3.one * 4;
		Assert.True(ViewCheck.IsInCamView(camera, box.gameObject));
	}

	[Fact]
	public void ChangingTextCrossfadesBetweenNearAndFar()
	{
		MakeCamera();
		var text = Make<ChangingText>("Text", 0, 0, 2);
		text.closeText = "near";
		text.farText = "far";
		var near = Make<TextMesh>("Near", 0, 0, 2, text);
		var far = Make<TextMesh>("Far", 0, 0, 2, text);
		near.gameObject.AddComponent<Renderer>();
		far.gameObject.AddComponent<Renderer>();
		Run(0.1f);
		Assert.Equal("near", near.text);
		Assert.Equal("far", far.text);
		Assert.Equal((1f, 0f), (Alpha(near), Alpha(far)));
		text.transform.position = new Vector3(0, 0, 5.5f);
		Run(0.1f);
		Assert.Equal(0.5f, Alpha(near), 3);
		Assert.Equal(0.5f, Alpha(far), 3);
	}

	[Fact]
	public void PeripheralTextShowsOffCentreAndFadesWhenLookedAt()
	{
		MakeCamera();
		var text = Make<PeripheralText>("Text", 0, 0, 2);
		text.gameObject.AddComponent<Renderer>();
		Run(0.1f);
		Assert.Equal(0, Alpha(text));
		// (2, 0, 2) is 45 degrees off the camera's +z. With isVisibleOnLook set, the same place
		// gives 0, and straight ahead at 5.5 gives 0.5.
		text.transform.position = new Vector3(2, 0, 2);
		Run(0.1f);
		Assert.Equal(1, Alpha(text), 3);
		text.isVisibleOnLook = true;
		Run(0.1f);
		Assert.Equal(0, Alpha(text), 3);
		text.transform.position = new Vector3(0, 0, 5.5f);
		Run(0.1f);
		Assert.Equal(0.5f, Alpha(text), 3);
	}

	[Fact]
	public void MusicStartsSilentRisesInsideMaxDistanceAndFadesBeyond()
	{
		MakeCamera();
		var source = Make<AudioSource>("Music", 0, 0, 5);
		source.maxDistance = 10;
		source.gameObject.AddComponent<FadeOutMusic>().vol = 0.8f;
		Run(0.1f);
		// Just after the start the volume is barely above 0. It reaches vol 0.8 while z = 5 is
		// within maxDistance 10, and falls near 0 once z = 20 is beyond it.
		Assert.InRange(source.volume, 0.001f, 0.05f);
		Run(40, 1);
		Assert.InRange(source.volume, 0.79f, 0.8f);
		source.transform.position = new Vector3(0, 0, 20);
		Run(40, 1);
		Assert.InRange(source.volume, 0, 0.01f);
	}

	[Fact]
	public void FogEasesTowardTargetWhilePlayerInside()
	{
		var p = MakePlayer();
		var fog = Trigger<FogArea>("Fog", 10);
		fog.targetFog = 0.5f;
		fog.speed = 1;
		Run(10, 0.5f);
		Assert.InRange(RenderSettings.fogDensity, 0.49f, 0.5f);
		// The target is set to 0, but the player is moved out before the next frame, so a density
		// still at 0.5 shows it changes only while the player is inside.
		fog.targetFog = 0;
		p.transform.position = new Vector3(0, 0, 20);
		Run(1);
		Assert.InRange(RenderSettings.fogDensity, 0.49f, 0.5f);
	}

	[Fact]
	public void TakingTheOrbOpensTheDoor()
	{
		var p = MakePlayer();
		var orb = Make<PickUpObject>("Orb", 0, 0, 2);
		Make<BoxCollider>("_orb", 0, 0, 2, orb);
		var door = Make<Door>("Door", 5, 0, 5);
		var animation = door.gameObject.AddComponent<Animation>();
		animation.clip = new AnimationClip { length = 2 };
		orb.player = p;
		orb.door = door.gameObject;
		Tap("Fire1");
		// orb == null holds once the orb is destroyed, because the stub's Object equality treats
		// destroyed objects as null.
		Assert.True(p.aquiredObject && p.theObject.activeSelf && animation.isPlaying && orb == null);
	}

	[Fact]
	public void IdolsAreTakenInViewAndAdvanceTheFountain()
	{
		var p = MakePlayer();
		var idol1 = Make<Idol>("Idol1", 0, 0, 2);
		var idol2 = Make<Idol>("Idol2", 0, 0, -2);
		idol1.player = idol2.player = p;
		idol2.first = false;
		idol1.gameObject.AddComponent<BoxCollider>();
		idol2.gameObject.AddComponent<BoxCollider>();
		// Facing +z, only the idol ahead at z = 2 is taken; idol2 behind at -2 waits until the
		// player turns 180 degrees.
		Tap("Fire1");
		Assert.True(p.aquiredIdol1 && p.theIdol1.activeSelf && p.twirls[0].enabled && idol1 == null);
		Assert.False(p.aquiredIdol2 || idol2 == null || p.ef.stage3.activeSelf || !p.ef.stage2.activeSelf);
		p.transform.rotation = Quaternion.Euler(0, 180, 0);
		Tap("Fire1");
		Assert.True(p.aquiredIdol2 && p.theIdol2.activeSelf && p.twirls[1].enabled && idol2 == null && p.ef.stage3.activeSelf);
	}

	[Fact]
	public void PoemAdvancesInOrderAndCompletes()
	{
		var camera = MakeCamera();
		var poem = MakePoem(3);
		var words = poem.texts;
		camera.transform.LookAt(words[0].transform.position);
		Run(0.1f);
		Assert.Equal(0, poem.lastViewedID);
		camera.transform.LookAt(words[2].transform.position);
		// Looking at the third word before the second leaves lastViewedID at 0 and the third word
		// unshown, so words count only in order.
		Run(0.1f);
		Assert.Equal(0, poem.lastViewedID);
		Assert.Equal(0, Alpha(words[2]));
		camera.transform.LookAt(words[1].transform.position);
		Run(0.1f);
		Assert.Equal(1, poem.lastViewedID);
		Assert.Equal(1, Alpha(words[1]), 3);
		camera.transform.LookAt(words[2].transform.position);
		Run(0.2f);
		Assert.True(poem.poemComplete && poem.idol.activeSelf);
		// The idol, made as the poem's child, is unparented before the poem is switched off; under
		// the stub's activeInHierarchy it would otherwise go dark with the poem.
		Assert.Null(poem.idol.transform.parent);
		Assert.False(poem.gameObject.activeSelf);
	}

	[Fact]
	public void PoemEditorSetupClonesWordsAndPlacesThemOnThePath()
	{
		var poem = Make<Poem>("Poem");
		poem.text = "one two three";
		poem.t1 = true;
		var template = Make<PoemSegment>("Template", 0, 0, 0, poem);
		template.gameObject.AddComponent<TextMesh>();
		poem.SendMessage("OnDrawGizmosSelected");
		// The message is sent twice, yet only three words result, so a second setup adds no more;
		// PoemSegment_2 is the clone for index 2.
		poem.SendMessage("OnDrawGizmosSelected");
		Assert.Equal(3, poem.texts.Count);
		Assert.Equal("PoemSegment_2", poem.texts[2].gameObject.name);
		Assert.Equal(2, poem.texts[2].ID);
		Assert.Equal("three", poem.texts[2].GetComponent<TextMesh>().text);
		poem.transforms = new[] { new GameObject("A").transform, new GameObject("B").transform };
		poem.transforms[1].position = new Vector3(0, 0, 6);
		poem.t3 = true;
		poem.SendMessage("OnDrawGizmos");
		// On a two-point path from z = 0 to z = 6, the last word lands at the path's end, and the
		// first lies at least 0.1 past the start and 0.1 before the second.
		Assert.Equal(6, poem.texts[2].transform.position.z, 3);
		Assert.InRange(poem.texts[0].transform.position.z, 0.1f, poem.texts[1].transform.position.z - 0.1f);
	}

	[Fact]
	public void FountainTextDropsEachGroupInTurn()
	{
		var p = MakePlayer();
		var text = MakeFountainText();
		p.transform.position = new Vector3(0, 0.3f, 0);
		Run(0.1f);
		Assert.NotNull(text.first[0].GetComponent<Rigidbody>());
		// ReachedEnd after the first drop releases nothing; after the second group drops at y 0.6,
		// it releases the third.
		text.SendMessage("ReachedEnd");
		Assert.Null(text.second[0].GetComponent<Rigidbody>() ?? text.third[0].GetComponent<Rigidbody>());
		p.transform.position = new Vector3(0, 0.6f, 0);
		Run(0.1f);
		Assert.NotNull(text.second[0].GetComponent<Rigidbody>());
		text.SendMessage("ReachedEnd");
		Assert.NotNull(text.third[0].GetComponent<Rigidbody>());
		Run(4);
		Assert.True(text.first[0] == null && text.third[0] != null);
	}

	[Fact]
	public void PeripheralGazeFillsTheScaleAndActivatesTheElevator()
	{
		var (p, scale) = MakeScale();
		var controller = GameObject.FindGameObjectWithTag("GameController");
		Run(3.8f);
		// The scale fills between 3.8 and 4.2 seconds of this setup: the player is not frozen at
		// 3.8, while at 4.2 state is 1 and the player is frozen.
		Assert.False(p.frozen);
		Run(0.4f);
		Assert.Equal(1, scale.state);
		Assert.True(p.frozen);
		Assert.True(scale.sound.isPlaying);
		Assert.True(Alpha(scale.buckets[0]) > 0.9f);
		// The controller started at the origin with no rotation, so nonzero magnitudes show it was
		// moved and turned.
		Assert.NotEqual(0, controller.transform.position.magnitude);
		Assert.NotEqual(0, controller.transform.rotation.eulerAngles.magnitude);
	}

	[Fact]
	public void ElevatorFreezesRidesDownAndGivesStage1()
	{
		var (p, elevator) = MakeElevator();
		var animation = elevator.animation;
		Host.Axis("Vertical", 1);
		elevator.SendMessage("Activate");
		Run(1.9f);
		// The second Activate comes while the player is frozen and before the down clip starts;
		// the clip begins between 1.9 and 2.2 seconds.
		elevator.SendMessage("Activate");
		Assert.Equal(0, Speed(p));
		Assert.False(animation.isPlaying);
		Run(0.3f);
		Assert.True(animation.isPlaying && animation.clip == elevator.down);
		Run(3.2f);
		// The 3.2 seconds pass the end of the 3-second down clip, where its DownFinished event
		// fires; by then state, stage1 and speed 1 are all back.
		Assert.True(elevator.state && p.ef.stage1.activeSelf);
		Assert.Equal(1, Speed(p));
		Host.Press("F");
		Run(0.1f);
		// Holding F sets timeScale to 3, so Host.Frame then turns each 0.1-second step into 0.3
		// seconds of game time.
		Assert.Equal(3, Time.timeScale);
		Host.Release("F");
		Run(0.1f);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EvilFountainStagesSwitchTheirObjectsOn()
	{
		var ef = MakeFountain();
		ef.Stage2();
		Assert.True(ef.stage2.activeSelf && !ef.stage1.activeSelf && !ef.stage3.activeSelf);
		ef.Stage1();
		ef.Stage3();
		Assert.True(ef.stage1.activeSelf && ef.stage3.activeSelf);
	}

	[Fact]
	public void PedestalWithAllItemsEndsTheGame()
	{
		var (p, pedestal) = MakePedestal();
		p.GetTheObject();
		p.GetTheIdol1();
		p.GetTheIdol2();
		Host.Press("Fire1");
		Run(0.1f);
		Assert.True(p.frozen && pedestal.tokens[0].activeSelf);
		Assert.False(p.theObject.activeSelf || p.theIdol1.activeSelf || p.theIdol2.activeSelf);
		Run(1.5f);
		Assert.True(pedestal.ges[0].enabled && pedestal.ges[1].enabled && p.end);
		Assert.Null(Application.loadedLevelName);
		Run(2);
		Assert.Equal("Dead", Application.loadedLevelName);
		Assert.True(p.m.material.color.r < 0.2f);
	}

	[Fact]
	public void ExitAfter20SecondsInsideLoadsWin()
	{
		var p = MakePlayer();
		Trigger<Exit>("Exit", 4);
		Run(10);
		p.transform.position = new Vector3(0, 0, 20);
		Run(15);
		Assert.Null(Application.loadedLevelName);
		p.transform.position = Vector3.zero;
		// Null after 25 seconds, 15 of them outside, shows that time outside does not count. Win
		// after 10.5 more seconds inside shows the earlier 10 still count: 10 + 10.5 ≥ 20.
		Run(10.5f);
		Assert.Equal("Win", Application.loadedLevelName);
	}

	[Fact]
	public void TriggerEventRelaysEnterAndExitMessages()
	{
		var p = MakePlayer();
		var relay = Trigger<TriggerEvent>("Relay", 4);
		relay.target = p.ef.gameObject;
		relay.messageOnEnter = "Stage1";
		relay.messageOnExit = "Stage3";
		// Enter fires on the first frame of overlap; messageOnStay is set only afterwards, so
		// stage2 stays off until the next frame's Stay.
		Run(0.1f);
		Assert.True(p.ef.stage1.activeSelf);
		Assert.False(p.ef.stage2.activeSelf || p.ef.stage3.activeSelf);
		relay.messageOnStay = "Stage2";
		Run(0.1f);
		Assert.True(p.ef.stage2.activeSelf);
		p.transform.position = new Vector3(0, 0, 20);
		Run(0.1f);
		Assert.True(p.ef.stage3.activeSelf);
	}

	// Words to the left, ahead and to the right, each 45 degrees from the next, as children of the poem.
	internal static Poem MakePoem(int count)
	{
		var poem = Make<Poem>("Poem");
		poem.idol = Hidden("Idol", poem);
		for (int i = 0; i < count; i++)
		{
			var word = Make<PoemSegment>("Word" + i, 2 * i - 2, 0, 2, poem);
			word.ID = i;
			word.gameObject.AddComponent<Renderer>();
			poem.texts.Add(word);
		}
		return poem;
	}

	internal static FountainText MakeFountainText()
	{
		var text = Trigger<FountainText>("FountainText", 10);
		text.first = new[] { new GameObject("First") };
		text.second = new[] { new GameObject("Second") };
		text.third = new[] { new GameObject("Third") };
		return text;
	}

	internal static (Player, FountianElevator) MakeElevator()
	{
		var p = MakePlayer();
		var elevator = Make<FountianElevator>("Elevator");
		elevator.gameObject.AddComponent<Animation>();
		elevator.down = Clip("DownFinished");
		elevator.up = Clip("UpFinished");
		elevator.p = p;
		elevator.ef = p.ef;
		return (p, elevator);
	}

	/// <summary>
	/// The end event sits at time 3, the clip's length. Animation.Advance still sends it on the
	/// ending frame, since reaching the length counts even when the event's time is not below
	/// played.
	/// </summary>
	static AnimationClip Clip(string end) => new AnimationClip { length = 3, events = new[] { new AnimationEvent { functionName = end, time = 3 } } };

	// The scale 37 degrees off the centre of view, its trigger around the player, after the third group fell.
	internal static (Player, Scale) MakeScale()
	{
		var (p, elevator) = MakeElevator();
		new GameObject("GameController").tag = "GameController";
		var scale = Trigger<Scale>("Scale", 10, 3, 0, 4);
		scale.scale = new GameObject("Beam").transform;
		scale.buckets = new[] { Make<Renderer>("Bucket", 3, 0, 4, scale).transform };
		// The buckets start transparent, so the test's alpha above 0.9 shows the fill.
		scale.buckets[0].GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
		scale.obj = Make<BoxCollider>("Obj", 3, 0, 4).gameObject;
		scale.fountain = elevator;
		scale.ft = Make<FountainText>("FountainText");
		scale.ft.trigger3 = true;
		scale.sound = scale.gameObject.AddComponent<AudioSource>();
		return (p, scale);
	}

	internal static (Player, Pedestal) MakePedestal()
	{
		var p = MakePlayer();
		var pedestal = Trigger<Pedestal>("Pedestal", 4);
		pedestal.player = p;
		pedestal.tokens = new[] { Hidden("Token", pedestal) };
		pedestal.ge = Make<GlowEffect>("Glow");
		pedestal.ges = new[] { Make<GlowEffect>("Glow1"), Make<GlowEffect>("Glow2") };
		// All the glows start off, so any that are enabled after the run were switched on during
		// it.
		pedestal.ge.enabled = pedestal.ges[0].enabled = pedestal.ges[1].enabled = false;
		return (p, pedestal);
	}
}
