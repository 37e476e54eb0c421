/*
 * Checks edge cases and failure branches of the scene scripts. Each test builds only the objects
 * it needs with the Scene helpers, then advances time with Run, Tap or Host.Press, sends messages
 * with SendMessage, and asserts on the resulting fields, transforms and loaded level.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : Scene
{
	[Fact]
	public void FigureLookingAwayEasesToItsOffsetAndLookStopsTheFollower()
	{
		MakeCamera();
		var away = Make<Eyecontact>("Away", 0, 0, 5);
		var follower = Make<Eyecontact>("Follower", 2, 0, 5);
		away.behaviour = Eyecontact.Behaviours.LookAwayWhenEyeContact;
		away.awayRotation = new Vector3(0, 90, 0);
		follower.behaviour = Eyecontact.Behaviours.LookWhenNotEyeContact;
		away.gameObject.AddComponent<BoxCollider>();
		follower.gameObject.AddComponent<BoxCollider>();
		Run(0.1f);
		away.SendMessage("Activate");
		// Four frames of one second each, because Math.Round(4 / 1) is 4.
		Run(4, 1);
		// The last argument compares the angles to one decimal place.
		Assert.Equal(90, away.transform.localRotation.eulerAngles.y, 1);
		// The follower stands at z = 5, so a negative forward z means it faces back toward the
		// camera at the origin.
		Assert.True(follower.transform.forward.z < 0);
		follower.SendMessage("Look");
		Run(4, 1);
		// After Look, the follower must face straight along +z, away from the camera.
		Assert.True(follower.transform.forward.z > 0.99f);
	}

	[Fact]
	public void OrbAndIdolOutOfReachOrOutOfViewAreNotTaken()
	{
		var p = MakePlayer();
		var orb = Make<PickUpObject>("Orb", 0, 0, 3);
		Make<BoxCollider>("_orb", 0, 0, 3, orb);
		var idol = Make<Idol>("Idol", 1, 0, 3);
		idol.gameObject.AddComponent<BoxCollider>();
		orb.player = idol.player = p;
		// On the first tap both items are 3 units ahead of the player at the origin. On the second
		// tap the orb has been moved behind the player, to z = -2.
		Tap("Fire1");
		orb.transform.position = new Vector3(0, 0, -2);
		Tap("Fire1");
		Assert.False(p.aquiredObject || p.aquiredIdol1);
		Assert.True(orb != null && idol != null);
	}

	[Fact]
	public void PedestalMissingAnItemDoesNothingAndWithoutRiftFlickersGe()
	{
		var (p, pedestal) = JobTests.MakePedestal();
		// The player holds the orb and the first idol but not the second, so Fire1 must neither
		// freeze the player, show a token nor load a level.
		p.GetTheObject();
		p.GetTheIdol1();
		Host.Press("Fire1");
		Run(4);
		Assert.False(p.frozen || pedestal.tokens[0].activeSelf);
		// A null level name means no level load has happened yet.
		Assert.Null(Application.loadedLevelName);
		p.GetTheIdol2();
		// With all three items held, clearing forRift selects the branch that enables ge and loads
		// the "Dead" level.
		pedestal.forRift = false;
		Host.Press("Fire1");
		Run(4);
		Assert.True(pedestal.ge.enabled && !pedestal.ges[0].enabled);
		Assert.Equal("Dead", Application.loadedLevelName);
	}

	[Fact]
	public void PoemStartsOverWhenTheNextWordIsNotSeenIn4Seconds()
	{
		var camera = MakeCamera();
		var poem = JobTests.MakePoem(2);
		camera.transform.LookAt(poem.texts[0].transform.position);
		Run(0.1f);
		camera.transform.rotation = Quaternion.Euler(0, 180, 0);
		// After the first look, one 0.1 s frame plus 3.8 s is still under the 4 s limit, so word 0
		// stays the last one seen. The next 0.3 s passes 4 s and resets the poem.
		Run(3.8f);
		Assert.Equal(0, poem.lastViewedID);
		Run(0.3f);
		Assert.Equal(-1, poem.lastViewedID);
		Assert.False(poem.texts[0].hasBeenLooked);
	}

	[Fact]
	public void FountainTextEndWaitsForBothGroupsAndEachGroupDropsOnce()
	{
		var p = MakePlayer();
		var text = JobTests.MakeFountainText();
		text.trigger1 = 0.8f;
		// A height of 0.6 is below trigger1 (0.8), so ReachedEnd must add no Rigidbody. At 0.9 it
		// is above.
		p.transform.position = new Vector3(0, 0.6f, 0);
		Run(0.1f);
		text.SendMessage("ReachedEnd");
		Assert.Null(text.first[0].GetComponent<Rigidbody>());
		Assert.Null(text.third[0].GetComponent<Rigidbody>());
		p.transform.position = new Vector3(0, 0.9f, 0);
		Run(1);
		text.SendMessage("ReachedEnd");
		// Sending ReachedEnd twice checks that a repeated message does not add a second body:
		// Assert.Single requires exactly one per word.
		text.SendMessage("ReachedEnd");
		foreach (var word in new[] { text.first[0], text.second[0], text.third[0] })
			Assert.Single(word.GetComponentsInChildren<Rigidbody>());
	}

	[Fact]
	public void ElevatorIgnoresActivateWhileAClipPlaysAndGoesUpAfterDown()
	{
		var (p, elevator) = JobTests.MakeElevator();
		elevator.SendMessage("Activate");
		Run(2.5f);
		// This Activate arrives at 2.5 s, while the down clip is still playing, and must have no
		// effect.
		elevator.SendMessage("Activate");
		Run(3);
		Assert.True(elevator.state);
		elevator.SendMessage("Activate");
		Run(5.5f);
		Assert.True(!elevator.state && elevator.animation.clip == elevator.up && !p.frozen);
	}

	[Fact]
	public void ScaleGazeBrokenBeforeItFillsEmptiesItAndSendsNothing()
	{
		var (p, scale) = JobTests.MakeScale();
		Run(2);
		p.transform.LookAt(scale.transform.position);
		Run(0.1f);
		Assert.Equal(0, scale.state);
		Run(5);
		Assert.False(p.frozen || scale.sound.isPlaying);
		Assert.True(Alpha(scale.buckets[0]) < 0.01f);
	}

	[Fact]
	public void TriggerEventWithCheckTagSendsUpwardsOnlyForMatchingColliders()
	{
		var ef = MakeFountain();
		// A 4-unit trigger at the origin whose target is a child of the fountain, so Stage1 can
		// only reach the fountain by travelling upwards.
		var relay = Trigger<TriggerEvent>("Relay", 4);
		relay.target = new GameObject("Child");
		relay.target.transform.parent = ef.transform;
		relay.messageOnEnter = "Stage1";
		relay.checkTag = "Player";
		// An untagged collider inside the trigger, used to show that checkTag filters it out.
		Make<BoxCollider>("Rock");
		Run(0.1f);
		Assert.False(ef.stage1.activeSelf);
		MakePlayer();
		Run(0.1f);
		Assert.True(ef.stage1.activeSelf);
	}
}
