/*
 * Checks the world around the player: the beacon, how pulses fade, the scroll that ends the game,
 * and the enemy's states as read from MoveTo.StateName, together with the lights, sounds and
 * trigger objects each state leaves behind. Tests wait by running lines with no keys. Where a
 * state's timing varies, they wait in loops with an upper bound.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Play {
	/// <summary>
	/// The Enemy object is looked up again on each use, so the property follows whatever Enemy the
	/// current scene holds.
	/// </summary>
	MoveTo Enemy => Find("Enemy").GetComponent<MoveTo>();

	[Fact]
	public void BeaconLoopsItsSoundLightAndPulses () {
		Run("120");
		GameObject beacon = Find("Beacon");
		Assert.True(beacon.GetComponent<AudioSource>().isPlaying);
		Assert.InRange(beacon.GetComponent<Light>().spotAngle, 14, 16);
		Assert.Contains(Engine.objects, o => o.name == "Pulse(Clone)" && o.transform.parent == beacon.transform);
	}

	[Fact]
	public void PulseFadesAndGoes () {
		Run("18");
		GameObject pulse = Find("Pulse(Clone)");
		Material material = pulse.GetComponentInChildren<Renderer>().material;
		Run("12");
		// The pulse seen after 18 still has an alpha between 0.7 and 0.95 twelve later and is gone
		// fifteen after that.
		Assert.InRange(material.color.a, 0.7f, 0.95f);
		Run("15");
		Assert.True(pulse == null);
	}

	[Fact]
	public void ScrollSpinsAndTouchingItEndsTheGame () {
		Run("60");
		Assert.Equal(1, Find("Scroll").transform.forward.x, 3);
		// Walking 220 S reaches the scroll. The game stays in scene 1 for 580 more and is back at
		// the menu within 30 after that.
		Run("220 S");
		Assert.True(Shown("You Found The Scroll"));
		Assert.True(Find("Scroll").GetComponent<AudioSource>().isPlaying);
		Run("580");
		Assert.Equal(1, Engine.sceneIndex);
		Run("30");
		Assert.Equal(0, Engine.sceneIndex);
	}

	[Fact]
	public void EnemyIdlesThenPatrolsWithItsMessageLitThenIdlesDark () {
		Run("60");
		Assert.Equal("Idle", Enemy.StateName);
		// Patrolling starts at varying times, so the loop waits in chunks of 60, at most 20 of
		// them; the later loop waits up to 40 chunks for Idle.
		for (int i = 0; i < 20 && Enemy.StateName != "Patrol"; i++)
			Run("60");
		Assert.Equal("Patrol", Enemy.StateName);
		Run("120");
		Light light = Find("Message").GetComponent<Light>();
		Assert.True(light.enabled);
		Assert.InRange(light.spotAngle, 33, 37);
		Assert.NotEqual(0, Enemy.transform.position.z);
		Assert.Contains(Engine.objects, o => o.name == "Pulse(Clone)" && o.transform.parent == light.transform);
		for (int i = 0; i < 40 && Enemy.StateName != "Idle"; i++)
			Run("60");
		Run("120");
		Assert.False(light.enabled);
	}

	[Fact]
	public void EnemySeeksWhereItHeardTheLoudPlayerAndPingsThere () {
		// Running loud to the right for 50 puts the enemy in Seek. It then walks to the Marker
		// clone left where it heard the player, stops at exactly that x, removes the marker and
		// leaves a small enemy trigger.
		Run("50 D LeftShift");
		Assert.Equal("Seek", Enemy.StateName);
		Run("60 A LeftShift");
		Vector3 heard = Find("Marker(Clone)").transform.position;
		Run("150");
		Assert.Equal("Idle", Enemy.StateName);
		Assert.Equal(heard.x, Enemy.transform.position.x);
		Assert.Null(Find("Marker(Clone)"));
		Assert.NotNull(Find("Trigger_Small_Enemy(Clone)"));
	}

	[Fact]
	public void EnemyChasesAndThreeSecondsInsideKills () {
		// Staying loud near the enemy leads to Chase with a medium trigger on the enemy and a red
		// clone after 60 more. About three seconds later, time stops on You Dead, and the click at
		// 800, 500 restarts scene 1 with normal walking.
		Run("50 D LeftShift", "100");
		Assert.Equal("Chase", Enemy.StateName);
		Assert.Equal(Enemy.transform, Find("Trigger_Medium_Enemy(Clone)").transform.parent);
		Run("60");
		Assert.Equal(Enemy.transform, Find("Red(Clone)").transform.parent);
		Run("150");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("You Dead"));
		Assert.True(Find("Enemy").GetComponent<AudioSource>().isPlaying);
		Run("1 click 800 500", "60 W");
		Assert.Equal(1, Engine.sceneIndex);
		Assert.Equal(3, Find("Player").transform.position.z, 2);
	}

	[Fact]
	public void LeavingTheEnemyBeforeThreeSecondsResetsTheCount () {
		Run("50 D LeftShift", "150");
		EnemySound sound = Find("Enemy").GetComponent<EnemySound>();
		// Leaving before the count finishes puts dTimer back to 0 and leaves over unset.
		Assert.True(sound.dTimer > 0.5f);
		Run("60 A LeftShift");
		Assert.Equal(0, sound.dTimer);
		Assert.False(sound.over);
	}

	[Fact]
	public void EnemyGoesToAMarkWithinFifteenUntilItIsGone () {
		Sling();
		// The click at 1104, 540 puts the mark on the floor at x 4, z 0, which draws the enemy
		// into Mark until the mark is gone.
		Run("1 click 1104 540", "60");
		Assert.Equal("Mark", Enemy.StateName);
		Run("120");
		Assert.NotEqual("Mark", Enemy.StateName);
	}

	[Fact]
	public void EnemyStillHearsWhileTheMarkIsBeyondFifteen () {
		Sling();
		// The mark placed by a click at 600, 540 does not stop loud running from sending the enemy
		// to Seek.
		Run("1 click 600 540", "50 S D LeftShift");
		Assert.Equal("Seek", Enemy.StateName);
	}

	[Fact]
	public void PlayerPingPulsesForItsSoundThenGoes () {
		Sling();
		Run("1 click 1104 540", "60");
		GameObject ping = Find("Trigger_Large_PlayerPing(Clone)");
		// The ping carries four pulses and a light of about 54 degrees. Once it is gone, a Green
		// clone remains, whose light narrows to between 20 and 30 within 60 and is destroyed 60
		// later.
		Assert.InRange(ping.GetComponent<Light>().spotAngle, 54, 55);
		Assert.Equal(4, Engine.objects.Count(o => o.name == "Pulse(Clone)" && o.transform.parent == ping.transform));
		Run("65");
		Assert.True(ping == null);
		Light fade = Find("Green(Clone)").GetComponent<Light>();
		Run("60");
		Assert.InRange(fade.spotAngle, 20, 30);
		Run("60");
		Assert.True(fade == null);
	}
}
