/*
 * Checks the player's side of the game: movement and its loudness, the light marker and its trail,
 * gathering and crafting, the bridge, the slingshot, the halo and the pause menu. The Play base
 * constructor runs before each test and leaves the game in scene 1 with a Player. Each test then
 * feeds input lines and reads the outcome back from scene objects, their components, the inventory
 * amounts and the drawn GUI text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : Play {
	[Fact]
	public void MenuStartLoadsTheGameAndQuitQuits () {
		// The base constructor's click at 300, 900 on the menu has already loaded build index 1.
		Assert.Equal(1, Engine.sceneIndex);
		Assert.NotNull(Find("Player"));
		bool quitting = false;
		Application.quitting += () => quitting = true;
		// A fresh start shows the menu again, and its click at 1500, 900 must reach
		// Application.Quit, which in the stub only raises the quitting event that sets the flag
		// above.
		Game.Start();
		Run("1 click 1500 900");
		Assert.True(quitting);
	}

	[Fact]
	public void WalkRunAndCreepSetSpeedLoudnessAndFacing () {
		// Worked distances: 60 W leaves the player at z 3, 60 D with shift adds 6 on x, and 60 A
		// with control takes back only 1, so running covers twice and creeping a third of the
		// walking distance.
		Run("60 W");
		Assert.Equal(3, Find("Player").transform.position.z, 2);
		Assert.True(Find("Monk").GetComponent<Animator>().GetBool("Move"));
		MakePing ping = Find("MakePing").GetComponent<MakePing>();
		Assert.Equal("Medium", ping.Loudness);
		Run("60 D LeftShift");
		Assert.Equal(6, Find("Player").transform.position.x, 2);
		Assert.Equal(1, Find("Monk").transform.forward.x, 3);
		Assert.Equal("Loud", ping.Loudness);
		Run("60 A LeftControl");
		Assert.Equal(5, Find("Player").transform.position.x, 2);
		Assert.Equal("Quiet", ping.Loudness);
		// With no keys held the Move flag drops and the loudness empties, and the height stays at
		// 1 through all three moves.
		Run("1");
		Assert.False(Find("Monk").GetComponent<Animator>().GetBool("Move"));
		Assert.Equal("", ping.Loudness);
		Assert.Equal(1, Find("Player").transform.position.y, 3);
	}

	/// <summary>
	/// Counts only pulses with no parent, leaving out the ones attached to emitters such as the
	/// beacon, the message light or a ping.
	/// </summary>
	static int Trail () => Engine.objects.Count(o => o.name == "Pulse(Clone)" && o.transform.parent == null);

	[Fact]
	public void MarkerShinesAndPulsesWhileMovingThenFadesOff () {
		Run("60 W");
		Light light = Find("PlayerLight").GetComponent<Light>();
		Assert.True(light.enabled);
		Assert.True(Find("MakePing").GetComponent<AudioSource>().isPlaying);
		Assert.True(Trail() > 0);
		Assert.True(Find("PlayerLight").transform.position.y > 7);
		Run("90");
		Assert.False(light.enabled);
		Assert.Equal(0, Trail());
	}

	[Fact]
	public void ETakesTheWholePileOnlyWithinTwoUnits () {
		Run("1 E");
		Assert.Equal(0, Amounts[0]);
		Run("60 W", "1 E");
		Assert.Equal(6, Amounts[0]);
		Assert.Null(Find("Sticks"));
	}

	[Fact]
	public void InventoryStopsTimeAndCraftsAndPlacesAFire () {
		// Opening the inventory sets timeScale to 0, so the stub's Time.deltaTime is 0, and it
		// disables the camera's MouseClick; with nothing gathered, the slot at 100, 640 offers no
		// Create button.
		Run("1 C", "1 click 100 640");
		Assert.Equal(0, Time.timeScale);
		Assert.False(Find("Camera").GetComponent<MouseClick>().enabled);
		Assert.False(Shown("\"Create\""));
		Run("1 C");
		Gather();
		Assert.Equal(new[] { 6, 6, 10, 2, 1, 0, 0, 0 }, Amounts);
		Run("1 C", "1 click 100 640", "1 click 530 750");
		// Crafting the fire turns 6, 6, 10, 2, 1 into 3, 6, 8, 2, 0, so it costs 3 sticks, 2 rocks
		// and 1 grass and puts one fire in slot 5.
		Assert.Equal(new[] { 3, 6, 8, 2, 0, 1, 0, 0 }, Amounts);
		Run("1 click 530 660");
		Assert.NotNull(Find("Fire(Clone)"));
		Assert.Equal(0, Amounts[5]);
		Run("1 C");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Find("Camera").GetComponent<MouseClick>().enabled);
		// An ID that has no item still yields an item, and that item's ID is 2.
		Assert.Equal(2, ItemGen.CreateItem(999).ID);
	}

	[Fact]
	public void BridgeUsedNearTheWallShowsItsPartsAndOpensTheWall () {
		Gather();
		Run("1 C", "1 click 100 760", "1 click 530 750");
		Assert.Equal(1, Amounts[6]);
		Assert.False(Shown("\"Use\""));
		// Walking 220 S and 90 A brings the player near the wall, where the bridge's Use button
		// works; it shows the planks, turns off the wall's collider and spends the bridge.
		Run("1 C", "220 S", "90 A", "1 C", "1 click 100 760", "1 click 530 660", "1");
		Assert.True(Find("Plank1").GetComponent<Renderer>().enabled);
		Assert.False(Find("Wall").GetComponent<Collider>().enabled);
		Assert.Equal(0, Amounts[6]);
	}

	[Fact]
	public void SlingClickPlacesTheMarkPingOnTheFloorForARock () {
		Gather(3);
		Run("1 click 1104 540");
		Assert.Null(Find("Trigger_Large_PlayerPing(Clone)"));
		Run("1 C", "1 click 100 880", "1 click 530 750", "1 C");
		// Crafting the slingshot turns 6, 6, 10 into 3, 4, 9, a cost of 3 sticks, 2 vines and 1
		// rock.
		Assert.Equal(new[] { 3, 4, 9 }, Amounts[0..3]);
		Run("1 click 1104 540");
		GameObject ping = Find("Trigger_Large_PlayerPing(Clone)");
		Assert.Equal("Mark", ping.tag);
		Assert.Equal(4, ping.transform.position.x, 3);
		Assert.Equal(0, ping.transform.position.z, 3);
		// Each shot spends a rock. With 9 rocks the first shot leaves 8, the loop fires 8 more and
		// shots ends at 9. The final click with no rocks must add no ping, so the ping count still
		// equals shots.
		int shots = 1;
		while (Amounts[2] > 0 && shots++ < 20)
			Run("1 click 1104 540");
		Run("1 click 1104 540");
		Assert.Equal(shots, Count("Trigger_Large_PlayerPing(Clone)"));
	}

	[Fact]
	public void HaloFollowsThePlayer () {
		Run("60 W");
		Assert.Equal(3, Find("Halo").transform.position.z, 2);
		// The halo follows the player along z but stays at height 0 while the player is at 1.
		Assert.Equal(0, Find("Halo").transform.position.y, 2);
	}

	[Fact]
	public void EscapePausesAndItsButtonGoesToTheMenu () {
		Run("1 Escape");
		Assert.Equal(0, Time.timeScale);
		// The empty step releases Escape so the next press counts as a new GetKeyDown. The click
		// at 960, 540 is the centre of the stub's 1920 by 1080 screen.
		Run("1", "1 Escape");
		Assert.Equal(1, Time.timeScale);
		Run("1", "1 Escape", "1 click 960 540");
		Assert.Equal(0, Engine.sceneIndex);
		Run("1 click 300 900", "60 W");
		// Walking the normal 3 units after restarting from the menu shows the pause no longer
		// holds timeScale at 0.
		Assert.Equal(3, Find("Player").transform.position.z, 2);
	}
}
