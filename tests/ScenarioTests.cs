/*
 * Plays the scripted scenarios of the three test stages. Each test taps a tap_<event> ground,
 * which fires the event of that name, and waits long enough for the effect timeline to run. It
 * then checks the positions, angles, sounds, vars, colliders and dialogs the timeline leaves. Most
 * tests end by asserting Game.Effect is false, which shows no effect is still running once the
 * wait is over. The objects looked up here are the ones Stages builds for each stage.
 */
using UnityEngine;
using Xunit;

// Each scenario fired by a tap, as the event map names it, through the effect
// timeline to its onComplete.
public class ScenarioTests
{
	/// <summary>
	/// Returns world yaw from eulerAngles, which Unity reports in 0 to 360. A turn of -90 therefore
	/// reads 270 and a full turn reads 0.
	/// </summary>
	static float angle(string path) { return Game.Find(path).transform.eulerAngles.y; }

	// the generic scenarios

	[Fact]
	public void A_door_opens_then_its_trigger_event_shows_the_scop()
	{
		Game.Stage("test_generic");
		// The scop is hidden first, so its return proves the door's trigger event ran after the
		// opening.
		Game.Find("scop").SetActive(false);
		Game.Tap("tap_open_door", 0.5f);
		// The lock key is inactive, so it is reached through transform.Find.
		Assert.False(Game.Find("door_1").transform.Find("door/lock_key").gameObject.activeSelf);
		// Stages builds this collider disabled, and the open door enables it.
		Assert.True(Game.Find("door_1/door/Plane").GetComponent<MeshCollider>().enabled);
		Assert.Equal("Sound/door_open", Game.Audio("SceneManager").lastOneShot.name);
		Assert.NotNull(Game.Find("scop"));
		Assert.False(Game.Effect);
	}

	[Fact]
	public void A_chest_and_a_pot_give_up_their_items()
	{
		Game.Stage("test_generic");
		Game.Tap("tap_open_chest", 3);
		// The chest lid ends turned 180 about its local z axis, and the chest's lock key is
		// destroyed.
		Assert.Equal(180, Game.Find("tap_open_chest/takara/Chest02_a_M").transform.localEulerAngles.z, 1);
		Assert.Null(Game.Find("tap_open_chest/takara/lock_key"));
		Assert.False(Game.Effect);
		Game.Tap("tap_break_pot", 0.1f);
		Assert.Null(Game.Find("tap_break_pot/Pot"));
		GameObject item = Game.Find("test_generic(Clone)/item");
		// Stages builds the item at scale zero with its collider off. Breaking the pot grows it to
		// one and turns on its collider and gravity so it falls.
		Assert.Equal(Vector3.one, item.transform.localScale);
		Assert.True(item.GetComponent<BoxCollider>().enabled && item.GetComponent<Rigidbody>().useGravity);
	}

	[Fact]
	public void Riding_a_button_takes_the_girl_there_and_presses_it()
	{
		Game.Stage("test_generic");
		Game.Tap("tap_ride_button", 2.5f);
		// The plate sits at (6, 0, 6), so the girl stands one unit above it.
		Assert.Equal(new Vector3(6, 1, 6).ToString(), Game.Find("Player").transform.position.ToString());
		// The camera follows to an offset of (100, 75, -115) from the girl.
		Assert.Equal(new Vector3(106, 76, -109).ToString(), Game.Find("MainCamera").transform.position.ToString());
		// Riding pushes the button down to 3.5 and plays kachi3.
		Assert.Equal(3.5, Game.Y("plate/bottom/button"), 3);
		Assert.Equal("Sound/kachi3", Game.Audio("SceneManager").lastOneShot.name);
		Game.Tap("tap_ride_simple", 2.5f);
		// The simple plate only sinks, to -4.
		Assert.Equal(-4, Game.Y("plate_simple"), 3);
		Assert.False(Game.Effect);
	}

	[Fact]
	public void Blocks_rise_turn_and_move()
	{
		Game.Stage("test_generic");
		Game.Tap("tap_show_button", 10);
		// The button's scenario raises the block to -5 and turns it 180 about z.
		Assert.Equal(-5, Game.Y("block"), 3);
		Assert.Equal(180, Game.Find("block").transform.eulerAngles.z, 1);
		float x = Game.Find("block").transform.position.x;
		Game.Tap("tap_move_ground", 3);
		// tap_move_ground shifts the block 3 units toward -x.
		Assert.Equal(x - 3, Game.Find("block").transform.position.x, 3);
		Assert.False(Game.Effect);
	}

	[Fact]
	public void A_camera_move_ends_once_when_the_camera_is_back()
	{
		Game.Stage("test_generic");
		float x = Game.Find("block").transform.position.x;
		Game.Tap("tap_move_camera", 10);
		// The camera move also moves the block +3 in x. The effect ends once the camera is back.
		Assert.Equal(x + 3, Game.Find("block").transform.position.x, 3);
		Assert.False(Game.Effect);
	}

	// the stage puzzles

	[Fact]
	public void Rotating_grounds_turn_a_quarter_and_switch_their_obstacles()
	{
		Game.Stage("test_puzzles");
		Game.Tap("tap_rotate_3", 6);
		// A quarter turn brings turn_ground to 90, enables the first obstacle collider and
		// disables the second.
		Assert.Equal(90, angle("turn_ground"), 1);
		Assert.True(Game.Find("ColliderObstacle1").GetComponent<BoxCollider>().enabled);
		Assert.False(Game.Find("ColliderObstacle2").GetComponent<BoxCollider>().enabled);
		Game.Tap("tap_rotate_12", 6);
		Game.Tap("tap_rotate_12", 6);
		// Two rotate_12 taps bring the var to "270" and switch the first obstacle off again.
		Assert.Equal("270", Game.Var("rotate"));
		Assert.False(Game.Find("ColliderObstacle1").GetComponent<BoxCollider>().enabled);
		// One more quarter from rotate_3 goes round to 0.
		Game.Tap("tap_rotate_3", 6);
		Assert.Equal(0, angle("turn_ground"), 1);
		Assert.False(Game.Effect);
	}

	[Fact]
	public void The_stage_6_switches_1_5_9_push_the_bridge_up()
	{
		Game.Stage("test_puzzles");
		// With a 0 in the presses the bridge stays down.
		foreach (string tap in new[] { "on", "1", "5", "0", "9" }) Game.Tap("tap_push6_" + tap, 0.1f);
		Assert.Equal(0, Game.Y("StageObjectBridge"), 3);
		// After the 9 that followed the 0, pressing 1 then 5 raises the bridge to 10.
		// BridgeObstacle is removed and bridge_finish reads "done".
		Game.Tap("tap_push6_1", 0.1f);
		Game.Tap("tap_push6_5", 10);
		Assert.Equal(10, Game.Y("StageObjectBridge"), 3);
		Assert.Null(Game.Find("BridgeObstacle"));
		Assert.Equal("done", Game.Var("bridge_finish"));
	}

	[Fact]
	public void Statues_turn_as_their_stage_says()
	{
		Game.Stage("test_puzzles");
		// On its own stage each statue tap turns by its own step: statue6 gives 90 and counts 1.
		Game.Tap("tap_statue6", 5);
		Assert.Equal(90, angle("statue_1"), 1);
		Assert.Equal("1", Game.Var("count_statue"));
		// statue12 leaves statue_1 at 315 and statue_2 at 90.
		Game.Tap("tap_statue12", 9);
		Assert.Equal(315, angle("statue_1"), 1);
		Assert.Equal(90, angle("statue_2"), 1);
		// statue15_2 moves statue_2 from 90 to 145.
		Game.Tap("tap_statue15_2", 5);
		Assert.Equal(145, angle("statue_2"), 1);
		// The reset returns statue_2 to 45 and sets current_statue_count to "0".
		Game.Tap("tap_statue15_reset", 4);
		Assert.Equal(45, angle("statue_2"), 1);
		Assert.Equal("0", Game.Var("current_statue_count"));
		Assert.False(Game.Effect);
	}

	[Fact]
	public void The_stage_13_statues_turn_then_move_aside_once()
	{
		Game.Stage("test_puzzles");
		Vector3 start_1 = Game.Find("statue_1").transform.position, start_2 = Game.Find("statue_2").transform.position;
		// The first tap turns statue_2 to 90.
		Game.Tap("tap_statue13", 9);
		Assert.Equal(90, angle("statue_2"), 1);
		Game.Tap("tap_statue13", 9);
		Game.Tap("tap_statue13", 9);
		// After the third tap the statues have moved aside from where they started, by 20 and 50
		// units, and rotate_stat reads "2".
		Assert.Equal(20, (Game.Find("statue_1").transform.position - start_1).magnitude, 3);
		Assert.Equal(50, (Game.Find("statue_2").transform.position - start_2).magnitude, 3);
		Assert.Equal("2", Game.Var("rotate_stat"));
	}

	[Fact]
	public void The_wall_hint_turns_the_hint_walls_and_shows_the_shields()
	{
		Game.Stage("test_puzzles");
		// The shields are built with their renderers off. The hint shows them and turns the hint
		// walls to 90, and switching it off reverses both.
		Game.Tap("tap_wall_hint_on", 7);
		Assert.True(Game.Find("shield_2").GetComponent<MeshRenderer>().enabled);
		Assert.Equal(90, angle("hint_wall_9"), 1);
		Game.Tap("tap_wall_hint_off", 7);
		Assert.False(Game.Find("shield_2").GetComponent<MeshRenderer>().enabled);
		Assert.Equal(0, angle("hint_wall_1"), 1);
	}

	[Fact]
	public void Bridges_go_down_up_and_round()
	{
		Game.Stage("test_puzzles");
		// Each updown tap toggles bridge_7 between -10 and 0. The rotate tap turns it a quarter.
		Game.Tap("tap_bridge7_updown", 5);
		Assert.Equal(-10, Game.Y("bridge_7"), 3);
		Game.Tap("tap_bridge7_updown", 5);
		Assert.Equal(0, Game.Y("bridge_7"), 3);
		Game.Tap("tap_bridge7_rotate", 5);
		Assert.Equal(90, angle("bridge_7"), 1);
		// bridge_9 toggles between 6 and 0. Its obstacle collapses to scale zero while the bridge
		// is up and returns to scale one when it is down.
		Game.Tap("tap_bridge9", 3);
		Assert.Equal(6, Game.Y("bridge_9"), 3);
		Assert.Equal(Vector3.zero, Game.Find("bridge_9/ColliderObstacle").transform.localScale);
		Game.Tap("tap_bridge9", 3);
		Assert.Equal(0, Game.Y("bridge_9"), 3);
		Assert.Equal(Vector3.one, Game.Find("bridge_9/ColliderObstacle").transform.localScale);
	}

	[Fact]
	public void Three_pillars_at_zero_let_the_floor_take_the_girl_down()
	{
		Game.Stage("test_puzzles");
		// The pillars are not yet aligned, so the floor does not move.
		Game.Tap("tap_piller_on", 0.1f);
		Assert.Equal(0, Game.Y("StageMoveGround"), 3);
		// Three taps on each pillar bring every pillar round to 0 and set rotate_ready to "OK".
		for (int turn = 0; turn < 3; turn++) {
			for (int i = 1; i < 4; i++) Game.Tap("tap_piller_" + i, 5);
		}
		Assert.Equal("OK", Game.Var("rotate_ready"));
		Assert.Equal(0, angle("piller_2"), 1);
		// The floor goes down to -140 and carries the girl one unit above it.
		Game.Tap("tap_piller_on", 13);
		Assert.Equal(-140, Game.Y("StageMoveGround"), 3);
		Assert.Equal(-139, Game.Y("Player"), 3);
		// The girl ends up parented back under Stage. upper_floor is removed and rotate_ready is
		// cleared.
		Assert.Same(Game.Find("Stage").transform, Game.Find("Player").transform.parent);
		Assert.Null(Game.Find("upper_floor"));
		Assert.Equal("", Game.Var("rotate_ready"));
	}

	[Fact]
	public void Flowers_and_grounds_in_order_raise_the_house_and_sink_the_wall()
	{
		Game.Stage("test_puzzles");
		// The "ng" tap breaks the order, so the house stays at 0.
		foreach (string tap in new[] { "1", "ng", "2", "3" }) Game.Tap("tap_house_" + tap, 0.1f);
		Assert.Equal(0, Game.Y("StageObjectHouse"), 3);
		// Following 1, ng, 2, 3 with another tap on 1 raises the house to 30 and sets done to
		// "on".
		Game.Tap("tap_house_1", 9);
		Assert.Equal(30, Game.Y("StageObjectHouse"), 3);
		Assert.Equal("on", Game.Var("done"));
		// done is reset and g_2 to g_7 are set, leaving only g_1 unset for the bronze key check.
		GameSingleton.EventManager.setVar("done", "off");
		for (int i = 2; i < 8; i++) GameSingleton.EventManager.setVar("g_" + i, "on");
		// Without g_1 the bronze key leaves the wall up. Once g_1 is tapped it sinks the wall to
		// -30.
		Game.Tap("tap_bronze_key", 0.1f);
		Assert.Equal(0, Game.Y("WallObstacle"), 3);
		Game.Tap("tap_g_1", 0.1f);
		Game.Tap("tap_bronze_key", 9);
		Assert.Equal(-30, Game.Y("WallObstacle"), 3);
	}

	[Fact]
	public void Stage_15_moves_its_grounds_and_its_sea()
	{
		Game.Stage("test_puzzles");
		float x = Game.Find("move_ground_3").transform.position.x;
		// move15 shifts move_ground_3 by +20 in x.
		Game.Tap("tap_move15", 6.5f);
		Assert.Equal(x + 20, Game.Find("move_ground_3").transform.position.x, 3);
		// Moving sea 3 sets the sea to z 10 and move_board to -40, and removes sea_obstacle_3.
		Game.Tap("tap_move_sea_3", 11);
		Assert.Equal(10, Game.Find("sea").transform.position.z, 3);
		Assert.Equal(-40, Game.Y("move_board"), 3);
		Assert.Null(Game.Find("sea_obstacle_3"));
		// The pops in order 1 to 4 move the sea on to z 30 and set move_sea_done.
		foreach (string tap in new[] { "1", "2", "3" }) Game.Tap("tap_pop_" + tap, 0.1f);
		Game.Tap("tap_pop_4", 6);
		Assert.Equal(30, Game.Find("sea").transform.position.z, 3);
		Assert.Equal("180", Game.Var("rotate_1")); // pop_4 completes once: its trigger_event turns piller_1 once
		Assert.Equal("on", Game.Var("move_sea_done"));
		Assert.False(Game.Effect);
	}

	// the last stage

	[Fact]
	public void The_right_flowers_clear_the_areas_one_after_another()
	{
		Game.Stage("test_last");
		// The right flowers 1 and 2; flower_2 rises to 10.
		Game.Tap("tap_flower_1", 3);
		Game.Tap("tap_flower_2", 3);
		Assert.Equal(10, Game.Y("flower_2"), 3);
		// flower_5 starts the last-stage music.
		Game.Tap("tap_flower_5", 1);
		Assert.Equal("Bgm/last", Game.Audio("BgmManager").clip.name);
		// The areas clear one after another: after 23 s area1 is gone and its ground is at 140.
		Game.Play("wait 23");
		Assert.Null(Game.Find("area1"));
		Assert.Equal(140, Game.Y("area_1_ground"), 3);
		// After 89 s in total area4 is cleared but area5 is still there, area_4_ground is at 190
		// and the music has stopped.
		Game.Play("wait 66");
		Assert.Null(Game.Find("area4"));
		Assert.NotNull(Game.Find("area5"));
		Assert.Equal(190, Game.Y("area_4_ground"), 3);
		Assert.False(Game.Audio("BgmManager").isPlaying);
		Assert.False(Game.Effect);
	}

	[Fact]
	public void The_ship_on_its_route_clears_the_sea()
	{
		Game.Stage("test_last");
		// Eighteen taps, each followed by 3.5 s, steer the ship along its route to cell "48".
		foreach (string move in new[] { "move", "right", "move", "move", "right", "move", "left", "move", "move",
			"left", "move", "right", "move", "move", "move", "left", "move", "move" }) Game.Tap("tap_ship_" + move, 3.5f);
		Game.Play("wait 5");
		Assert.Equal("48", Game.Find("ShipManager").GetComponent<ShipManager>().current);
		// Finishing the route removes the sea, shows under_ground and sets finish_ship.
		Assert.Null(Game.Find("sea"));
		Assert.NotNull(Game.Find("under_ground"));
		Assert.Equal("on", Game.Var("finish_ship"));
	}

	[Fact]
	public void The_car_drives_off()
	{
		Game.Stage("test_last");
		float x = Game.Find("move_car").transform.position.x;
		Game.Tap("tap_move_car", 23);
		// Within 23 s the car drives 190 units toward -x.
		Assert.Equal(x - 190, Game.Find("move_car").transform.position.x, 3);
		Assert.False(Game.Effect);
	}

	[Fact]
	public void The_bridge_girl_talks_then_opens_the_bridge()
	{
		Game.Stage("test_last");
		// Talking opens BridgeDialog, and the close button hides it again.
		Game.Tap("tap_talk_bridge", 0.1f);
		Assert.NotNull(Game.Find("BridgeDialog"));
		Game.Play("press ButtonCloseBridge");
		Assert.Null(Game.Find("BridgeDialog"));
		Game.Tap("tap_talk_bridge", 0.1f);
		// The open button closes the dialog. After 8.5 s BridgeObstacle is gone and bridge_1 is
		// back at z 0.
		Game.Play("press ButtonOpenBridge", "wait 8.5");
		Assert.Null(Game.Find("BridgeDialog"));
		Assert.Null(Game.Find("BridgeObstacle"));
		Assert.Equal(0, Game.Find("bridge_1").transform.eulerAngles.z, 1);
		Assert.False(Game.Effect);
	}

	[Fact]
	public void The_ending_plays_its_images_then_loads_the_review()
	{
		Game.Stage("test_last");
		// the last area's clear stopped the music
		Game.Find("BgmManager").GetComponent<BgmManager>().stop();
		// The 46 s wait covers the walk and the first image. The save records test_last as
		// cleared, the main Canvas is gone and the ad banner is disabled.
		Game.Tap("tap_ending", 46);
		Assert.Contains("\"test_last\":{\"stage_id\":\"test_last\",\"isClear\":true", Game.Save());
		Assert.Null(Game.Find("Canvas"));
		Assert.Equal(96, Game.Find("Player").transform.position.x, 3);
		Assert.Equal("Down", Game.Find("Player/Girl/FoxyGirl_Static").GetComponent<Animation>().playing);
		Assert.Equal("Image/ending/end_f", Game.Sprite("EndingImage"));
		Assert.False(Game.Find("NendAdBanner").GetComponent<NendUnityPlugin.AD.NendAdBanner>().enabled);
		Assert.Equal("Bgm/ending", Game.Audio("BgmManager").clip.name);
		// The ending music plays once and is not looped.
		Assert.True(Game.Audio("BgmManager").isPlaying && !Game.Audio("BgmManager").loop);
		Game.Play("wait 90");
		// The images advance on their own: 90 s later the sprite is 4m, and 70 s after that the
		// Review scene is loaded.
		Assert.Equal("Image/ending/4m", Game.Sprite("EndingImage"));
		Game.Play("wait 70");
		Assert.NotNull(Game.Find("Review"));
	}
}
