/*
 * Drives the game through the Game helper and checks the state it leaves behind. The helper starts
 * a save or a stage, plays scripted steps (press, click, drag, collide, enter, load, wait), taps
 * grounds, and reads back objects, sprites, audio, vars and the save. Every test begins with
 * Game.Start or Game.Stage before any step. The tests then assert on GameSingleton managers, scene
 * objects or the save file. They are grouped by the part of the game they cover.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules, branches and error paths that the game rests on, part by part.
public class RuleTests
{
	/// <summary>
	/// Uses transform.Find rather than a path lookup because transform.Find also reaches an
	/// inactive child. That lets the property read false while the hint is hidden.
	/// </summary>
	static bool hint { get { return Game.Find("ground_8").transform.Find("hint").gameObject.activeSelf; } }

	// title

	[Fact]
	public void A_cleared_game_changes_the_title_and_taps_wait_for_the_fade_in()
	{
		// Starts from a save where only stage_18 is cleared and no item is held. That save alone
		// switches the title image and the title music.
		Game.Start("{\"dicStageInfo\":{\"stage_18\":{\"stage_id\":\"stage_18\",\"isClear\":true}},\"dicItem\":{}}");
		Assert.Equal("Image/ui/title_clear", Game.Sprite("TitleImage"));
		Assert.Equal("Bgm/fune", Game.Audio("BgmTitle").clip.name);
		// A tap at once after start, before the fade-in ends, must not start the start sound.
		Game.Play("tap");
		Assert.False(Game.Audio("SoundStart").isPlaying);
	}

	[Fact]
	public void Reset_deletes_the_save_file()
	{
		// Starts from an empty save object, so there is a save to reset.
		Game.Start("{}");
		Game.Play("press ButtonInitialize");
		// The file is checked at saveFolder/Tactics/setting.dat; after the reset it must not
		// exist, and the start sound still plays.
		Assert.False(File.Exists(Game.saveFolder + "/Tactics/setting.dat"));
		Assert.True(Game.Audio("SoundStart").isPlaying);
	}

	// stage map

	[Fact]
	public void A_new_map_shows_stage_1_alone_at_its_centre()
	{
		// Starts with no save argument, so the map shows a fresh game.
		Game.Start();
		Game.Play("load stage_select");
		Assert.Null(Game.Find("Map/stage_2"));
		Assert.Equal("Image/SelectStage/map_icon1", Game.Find("Map/stage_1/stage_obj/Circle").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Null(Game.Find("Map/stage_1/stage_obj/Circle/flag"));
		// A precision of 3 compares to three decimal places, so stage_1 must sit at the world
		// origin.
		Assert.Equal(0, Game.Find("Map/stage_1").transform.position.magnitude, 3);
	}

	[Fact]
	public void A_drag_moves_the_map_with_inertia_inside_its_bounds_and_opens_no_stage()
	{
		Game.Start();
		// Clicking stage_1 opens its dialog, which is seen through TextStageName, before the drag
		// part begins.
		Game.Play("load stage_select", "click Map/stage_1/stage_obj", "wait 0.1");
		Assert.NotNull(Game.Find("TextStageName"));
		Game.Play("press ButtonClose", "drag 0 -5", "wait 1");
		Assert.Null(Game.Find("TextStageName"));
		// The drag moved only 5 units, yet the map ends between -8 and -35. The extra travel is
		// the inertia, and -35 is the bound.
		Assert.InRange(Game.Y("Map"), -35, -8);
		Game.Play("drag 10 -60", "wait 1");
		// A drag far past the bounds leaves the map clamped at (2, -35, 0). Comparing the ToString
		// text matches at the precision that ToString prints.
		Assert.Equal(new Vector3(2, -35, 0).ToString(), Game.Find("Map").transform.position.ToString());
	}

	// taps

	[Fact]
	public void Taps_need_the_var_and_the_item_and_a_once_event_fires_once()
	{
		Game.Stage("stage_1");
		// Tap conditions read event vars, so setting power to off must block the hint from
		// showing.
		GameSingleton.EventManager.setVar("power", "off");
		Game.Tap("ground_8", 0.1f);
		Assert.False(hint);
		GameSingleton.EventManager.setVar("power", "on");
		Game.Tap("ground_8", 0.1f);
		Assert.True(hint);
		// Hiding the hint by hand shows whether a later tap fires the event again. It stays hidden
		// because the event is a once event.
		Game.Find("ground_8/hint").SetActive(false);
		Game.Tap("ground_8", 0.1f);
		Assert.False(hint);
		// A tap followed by a 3 s wait leaves ground_3 at height 4.
		Game.Tap("ground_3", 3);
		Assert.Equal(4, Game.Y("ground_3"), 3);
	}

	[Fact]
	public void Taps_wait_while_an_effect_runs_and_just_after_a_button()
	{
		Game.Stage("stage_1");
		// Touching the key starts the pick-up effect, and the tap made during it is dropped.
		Game.Play("collide ground_2/key Player");
		Game.Tap("ground_8", 0.1f);
		Assert.False(hint);
		// After the effect ends, a menu open and close lets no tap through at once.
		Game.Play("wait 2", "press ButtonMenu", "press ButtonCloseMenu");
		Game.Tap("ground_8", 0.1f);
		Assert.False(hint);
		// A further 0.2 s is enough for taps to be accepted again.
		Game.Play("wait 0.2");
		Game.Tap("ground_8", 0.1f);
		Assert.True(hint);
	}

	[Fact]
	public void A_ground_makes_its_own_sound_or_none()
	{
		Game.Stage("stage_1");
		// The click_sound value selects the one-shot clip Sound/<name>. The ground's Animation
		// must play nothing.
		Game.Find("ground_2").GetComponent<Ground>().click_sound = "putting1";
		Game.Tap("ground_2", 0.1f);
		Assert.Equal("Sound/putting1", Game.Audio("SceneManager").lastOneShot.name);
		Assert.Null(Game.Find("ground_2").GetComponent<Animation>().playing);
		// A click_sound of "none" plays nothing, so the last one-shot is still putting1 from the
		// tap before.
		Game.Find("ground_1").GetComponent<Ground>().click_sound = "none";
		Game.Tap("ground_1", 0.1f);
		Assert.Equal("Sound/putting1", Game.Audio("SceneManager").lastOneShot.name);
	}

	[Fact]
	public void A_hidden_wall_lets_a_tap_through_and_a_shown_one_stops_it()
	{
		Game.Stage("stage_1");
		// A wall that is shown stops the tap from reaching ground_8.
		Game.Find("wall_s").GetComponent<Wall>().show();
		Game.Tap("ground_8", 0.1f);
		Assert.False(hint);
		Game.Find("wall_s").GetComponent<Wall>().hide();
		Game.Tap("ground_8", 0.1f);
		Assert.True(hint);
	}

	[Fact]
	public void An_event_missing_from_the_map_or_without_a_type_does_nothing()
	{
		Game.Stage("stage_1");
		// The unknown event name makes the text returned by Tap contain the not-found message for
		// no_such_event.
		Game.Find("ground_1").GetComponent<Ground>().click_event = "no_such_event";
		Assert.Contains("イベント:no_such_eventは見つかりません", Game.Tap("ground_1", 0.1f));
		// The hover event on ground_6 has no type, so entering it must start no effect.
		Game.Play("enter ground_6/hover_event Player");
		Assert.False(Game.Effect);
	}

	// effects

	[Fact]
	public void Effects_run_on_their_default_delay_and_volume_and_take_an_action_read_from_data()
	{
		Game.Stage("test_generic");
		// The show and hide actions come from JSON parsed by MiniJSON, so the effects receive them
		// as deserialized objects and not as literals.
		Dictionary<string, object> data = (Dictionary<string, object>)MiniJSON.Json.Deserialize("{\"show\": \"show\", \"hide\": \"hide\"}");
		// transform.Find reaches the item while it is still inactive.
		GameObject item = Game.Find("wall_item").transform.Find("item").gameObject;
		EffectClip clip = new EffectClip();
		clip.add(new EffectEnable(new Dictionary<string, object> { { "action", data["show"] }, { "target_object", item } }));
		clip.add(new EffectNend(new Dictionary<string, object> { { "action", data["hide"] }, { "target_object", Game.Find("NendAdBanner") } }));
		clip.add(new EffectAudio(new Dictionary<string, object> { { "clip", "find1" } }));
		clip.add(new EffectAnim(new Dictionary<string, object> { { "anim", "OpenDoor" }, { "target_object", Game.Find("door_1") } }));
		clip.add(new EffectEnding(new Dictionary<string, object> { { "action", "image" }, { "file", "Image/ending/end_f" } }));
		// One clip carries five effects, and each of them must have run after 0.1 s.
		GameSingleton.EffectManager.play(clip);
		Game.Play("wait 0.1");
		Assert.True(item.activeSelf);
		Assert.False(Game.Find("NendAdBanner").GetComponent<NendUnityPlugin.AD.NendAdBanner>().enabled);
		Assert.Equal("Sound/find1", Game.Audio("SceneManager").lastOneShot.name);
		// No volume was passed to EffectAudio, so the 0.5 seen here is its default.
		Assert.Equal(0.5f, Game.Audio("SceneManager").volume);
		Assert.Equal("OpenDoor", Game.Find("door_1").GetComponent<Animation>().playing);
		Assert.Equal("Image/ending/end_f", Game.Sprite("EndingImage"));
		clip = new EffectClip();
		// A second clip checks scene loading on its own; after it the Review object exists.
		clip.add(new EffectLoad(new Dictionary<string, object> { { "scene", "review" } }));
		GameSingleton.EffectManager.play(clip);
		Game.Play("wait 0.1");
		Assert.NotNull(Game.Find("Review"));
	}

	// turning the stage

	[Fact]
	public void Turns_wait_for_an_effect_and_for_the_turn_under_way()
	{
		Game.Stage("stage_1");
		// The turn pressed while the key effect runs is dropped, and stage_y stays at 0.
		Game.Play("collide ground_2/key Player", "press ButtonTurnLeft", "wait 2.5");
		Assert.Equal(0, GameSingleton.SceneManager.stage_y);
		// The second press comes while the first turn is under way, so only one quarter turn lands
		// and stage_y reads 90.
		Game.Play("press ButtonTurnLeft", "press ButtonTurnLeft", "wait 2");
		Assert.Equal(90, GameSingleton.SceneManager.stage_y);
	}

	[Fact]
	public void Turning_right_goes_round_through_270_and_back_to_0()
	{
		Game.Stage("stage_1");
		Game.Play("press ButtonTurnRight", "wait 1");
		// Turning right from 0 wraps round to 270 rather than -90.
		Assert.Equal(270, Game.Find("Stage").transform.eulerAngles.y, 1);
		// Layer 2 is Unity's Ignore Raycast layer. The west back wall, which faces the view after
		// the turn, stops taking taps, while the east one is back on layer 0.
		Assert.Equal(2, Game.Find("wall_w/back").layer);
		Assert.Equal(0, Game.Find("wall_e/back").layer);
		Game.Play("press ButtonTurnLeft", "wait 1");
		// 270 plus a left quarter gives 360, which reads as 0 for the stage, stage_y and the
		// Player.
		Assert.Equal(0, Game.Find("Stage").transform.eulerAngles.y, 1);
		Assert.Equal(0, GameSingleton.SceneManager.stage_y);
		Assert.Equal(0, Game.Find("Player").transform.eulerAngles.y, 1);
	}

	[Fact]
	public void The_super_blocks_follow_the_view()
	{
		// Which super blocks exist depends on the view: A at the start view, C after a left turn.
		Game.Stage("test_last");
		Assert.NotNull(Game.Find("SuperBlockA"));
		Assert.Null(Game.Find("SuperBlockC"));
		Game.Play("press ButtonTurnLeft", "wait 1");
		Assert.Null(Game.Find("SuperBlockA"));
		Assert.NotNull(Game.Find("SuperBlockC"));
	}

	// items

	[Fact]
	public void Choosing_a_second_item_puts_the_first_back()
	{
		Game.Stage("stage_1");
		// The 2.1 s waits let each pick-up effect end; otherwise the next collide would be
		// dropped.
		Game.Play("collide ground_2/key Player", "wait 2.1", "collide ground_4/hammer Player", "wait 2.1");
		Game.Play("press ItemSelectButton", "press ButtonStage_1", "press ItemSelectButton", "press ButtonGlobal_1");
		// Choosing the global hammer puts the stage key back to its plain sprite, and only the
		// hammer shows its _selected sprite.
		Assert.Equal("Image/item/key", Game.Sprite("ButtonStage_1"));
		Assert.Equal("Image/item/hammer_selected", Game.Sprite("ButtonGlobal_1"));
		Assert.True(GameSingleton.ItemManager.isSelect("hammer"));
	}

	[Fact]
	public void A_global_item_is_kept_on_clear_and_its_model_hidden_on_return()
	{
		Game.Stage("stage_1");
		// Colliding with the ground_5 button clears the stage, and the clear is what keeps the
		// hammer.
		Game.Play("collide ground_4/hammer Player", "wait 2.1", "collide ground_5/bottom/button Player", "press ButtonReturnMap");
		Game.Play("click Map/stage_1/stage_obj", "press ButtonStart", "wait 0.1");
		Assert.Equal("Image/item/hammer", Game.Sprite("ButtonGlobal_1"));
		// On return the hammer stays in the global slot, while its model on ground_4 is gone.
		Assert.Null(Game.Find("ground_4/hammer"));
	}

	[Fact]
	public void An_item_lifts_a_ground_that_has_a_release_event_then_fires_it()
	{
		Game.Stage("stage_1");
		// With a release_item_event set, picking the key first lifts ground_2 at once to 4.5.
		Game.Find("ground_2").GetComponent<Ground>().release_item_event = "raise_ground";
		Game.Play("collide ground_2/key Player");
		Assert.Equal(4.5, Game.Y("ground_2"), 3);
		// After 6.5 s the key is gone and raise_ground has lifted ground_4 to 8.
		Game.Play("wait 6.5");
		Assert.Null(Game.Find("ground_2/key"));
		Assert.Equal(8, Game.Y("ground_4"), 3);
	}

	// menu, clear and give up

	[Fact]
	public void The_ad_hint_gives_the_first_hint_at_once()
	{
		Game.Stage("stage_1");
		// Views the first hint through the normal path and closes it, then asks the ad hint.
		Game.Play("press ButtonMenu", "press ButtonHint", "press ButtonShowHint", "press ButtonNextHint", "press ButtonCloseHintContents");
		Game.Play("press ButtonMenu", "press ButtonHint", "press ButtonHintAd");
		// The ad hint closes its dialog at once and shows the stage's first hint text.
		Assert.Null(Game.Find("CanvasDialogHint"));
		Assert.Equal("床に落ちている鍵を拾ってみよう。", Game.Text("TextHint"));
	}

	[Fact]
	public void The_debug_clear_shows_the_clear_dialog()
	{
		Game.Stage("stage_1");
		// The debug clear closes the menu, opens the clear dialog and leaves an effect running.
		Game.Play("press ButtonMenu", "press ButtonDebugClear");
		Assert.Null(Game.Find("CanvasDialogMenu"));
		Assert.NotNull(Game.Find("CanvasDialog"));
		Assert.True(Game.Effect);
	}

	[Fact]
	public void Giving_up_returns_to_the_map_without_saving()
	{
		Game.Stage("stage_1");
		Game.Play("collide ground_4/hammer Player", "wait 2.1", "press ButtonMenu", "press ButtonGiveup");
		Assert.NotNull(Game.Find("SelectStageManager"));
		// Nothing is written on give-up, and the picked hammer is not kept.
		Assert.False(File.Exists(Game.saveFolder + "/Tactics/setting.dat"));
		Assert.False(GameSingleton.ItemManager.haveItem("hammer"));
	}

	[Fact]
	public void A_clear_with_an_open_stage_id_opens_that_stage_instead_of_the_next()
	{
		Game.Stage("test_generic");
		// This ground's clear names stage_2 as the stage to open.
		Game.Tap("tap_clear_to_2", 0.1f);
		Game.Play("press ButtonReturnMap");
		// stage_2 is saved as open but not cleared, and no stage_9 entry is written.
		Assert.Contains("\"stage_2\":{\"stage_id\":\"stage_2\",\"isClear\":false,\"isOpen\":true", Game.Save());
		Assert.DoesNotContain("stage_9", Game.Save());
		// The forced id is cleared after use, so it doesn't leak into the next clear.
		Assert.Equal(string.Empty, GameManager.force_clear_stage_id);
		Assert.NotNull(Game.Find("Map/stage_2"));
	}

	// puzzles

	[Fact]
	public void The_stage_11_switches_count_after_switch_on_and_only_once()
	{
		Game.Stage("test_puzzles");
		// Presses made before the "on" switch are not counted, so the bridge stays at 0.
		foreach (string tap in new[] { "1", "5", "9" }) Game.Tap("tap_push11_" + tap, 0.1f);
		Assert.Equal(0, Game.Y("StageObjectBridge"), 3);
		foreach (string tap in new[] { "on", "1", "5" }) Game.Tap("tap_push11_" + tap, 0.1f);
		// After "on", the order 1, 5, 9 raises the bridge to 10 within the 10 s wait.
		Game.Tap("tap_push11_9", 10);
		Assert.Equal(10, Game.Y("StageObjectBridge"), 3);
		// Running the whole sequence again leaves switch_1 at "on".
		foreach (string tap in new[] { "on", "1", "5", "9" }) Game.Tap("tap_push11_" + tap, 0.1f);
		Assert.Equal("on", Game.Var("switch_1"));
	}

	[Fact]
	public void Pops_out_of_order_leave_the_sea()
	{
		Game.Stage("test_puzzles");
		// Tapping order 1, 3, 2, 4 leaves the sea at z 0 and pop_ground_flag at "false" even after
		// 6 s.
		foreach (string tap in new[] { "1", "3", "2", "4" }) Game.Tap("tap_pop_" + tap, 0.1f);
		Game.Play("wait 6");
		Assert.Equal(0, Game.Find("sea").transform.position.z, 3);
		Assert.Equal("false", Game.Var("pop_ground_flag"));
	}

	[Fact]
	public void A_ship_is_stopped_by_rocks_and_off_its_route_sinks_and_starts_again()
	{
		Game.Stage("test_last");
		ShipManager ship = Game.Find("ShipManager").GetComponent<ShipManager>();
		// Cell (2, 2) is blocked by rocks, so a move tap leaves current_x at 2.
		ship.current_x = 2;
		ship.current_y = 2;
		Game.Tap("tap_ship_move", 3.5f);
		Assert.Equal(2, ship.current_x);
		// From cell (3, 8) the move goes off the route.
		ship.current_x = 3;
		ship.current_y = 8;
		ship.isClear = false;
		Game.Tap("tap_ship_move", 10);
		// After the sink the ship is back at cell "11", isClear reads true, the ship object is at
		// -2.31 and the sea is still there.
		Assert.Equal("11", ship.current);
		Assert.True(ship.isClear);
		Assert.Equal(-2.31, Game.Y("ShipObject"), 3);
		Assert.NotNull(Game.Find("sea"));
	}

	[Fact]
	public void Wrong_flowers_put_the_flowers_back()
	{
		Game.Stage("test_last");
		// The order 1, 3, 5 is wrong. flower_1 is not found afterwards, done_flower_1 resets to
		// "false" and clear_area_1 is empty.
		Game.Tap("tap_flower_1", 3);
		Game.Tap("tap_flower_3", 3);
		Game.Tap("tap_flower_5", 0.1f);
		Assert.Null(Game.Find("flower_1"));
		Assert.Equal("false", Game.Var("done_flower_1"));
		Assert.Equal("", Game.Var("clear_area_1"));
	}
}
