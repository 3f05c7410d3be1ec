using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each part of the game, from the player stand-in's scenes and typed input.
public class PlayTests
{
	/// <summary>
	/// stage_1 is cleared with its mine taken, stage_2 is open, and the hammer is held as a global
	/// item. This is where the mine count of 1 and the hammer slot checked below come from.
	/// </summary>
	const string Cleared = "{\"dicStageInfo\":{\"stage_1\":{\"stage_id\":\"stage_1\",\"isClear\":true,\"isOpen\":true,\"isMine\":true},"
		+ "\"stage_2\":{\"stage_id\":\"stage_2\",\"isOpen\":true}},\"dicItem\":{\"hammer\":{\"type\":\"global\",\"name\":\"hammer\"}}}";

	[Fact]
	public void Title_fades_in_and_a_tap_starts_the_map()
	{
		Game.Start();
		// The scene gives BgmTitle no clip, so the title scripts must have set one during the
		// first frames.
		Assert.Equal("Bgm/title", Game.Audio("BgmTitle").clip.name);
		Assert.Equal("Image/ui/title", Game.Sprite("TitleImage"));
		Game.Play("wait 2.1");
		Assert.False(Game.Find("FlashImage").GetComponent<Image>().enabled);
		Game.Play("tap");
		Assert.True(Game.Audio("SoundStart").isPlaying);
		Game.Play("wait 3.1");
		Assert.NotNull(Game.Find("SelectStageManager"));
	}

	[Fact]
	public void Map_shows_the_open_stages_and_starts_the_chosen_one()
	{
		Game.Start(Cleared);
		Game.Play("load stage_select");
		// The circle is built with map_icon1; a cleared stage must switch to map_icon3.
		Assert.Equal("Image/SelectStage/map_icon3", Game.Find("Map/stage_1/stage_obj/Circle").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("1", Game.Text("mine_num"));
		Game.Play("click Map/stage_2/stage_obj", "wait 0.3");
		Assert.Equal("STAGE 2", Game.Text("TextStageName"));
		// Map/stage_2 is built at (1, 12, 0), so a length of 0 means the map has moved the chosen
		// stage to the origin.
		Assert.Equal(0, Game.Find("Map/stage_2").transform.position.magnitude, 3);
		Game.Play("press ButtonStart", "wait 0.1");
		// Instantiate adds the (Clone) suffix; the start button must lead through the loading
		// scene to the stage_2 prefab under Stage.
		Assert.NotNull(Game.Find("Stage/stage_2(Clone)"));
	}

	[Fact]
	public void Loading_a_stage_sets_up_its_prefab_event_map_walls_and_items()
	{
		Game.Stage("stage_1", Cleared);
		Assert.NotNull(Game.Find("Stage/stage_1(Clone)/ground_1"));
		Assert.Equal("on", Game.Var("power"));
		Assert.Same(Game.Find("ground_4"), GameSingleton.EventManager.getTargetGameObject("ground_4"));
		Assert.Equal(CameraClearFlags.Skybox, Game.Find("MainCamera").GetComponent<Camera>().clearFlags);
		// Layer 2 is Unity's Ignore Raycast. At the starting view only the south wall's back lets
		// taps through, so they reach ground_8 behind it.
		Assert.Equal(2, Game.Find("wall_s/back").layer);
		Assert.Equal(0, Game.Find("wall_n/back").layer);
		Assert.False(Game.Find("CanvasItemSelect").GetComponent<Canvas>().enabled);
		Assert.Equal("Image/item/hammer", Game.Sprite("ButtonGlobal_1"));
	}

	[Fact]
	public void Taps_on_grounds_and_walls_fire_their_events()
	{
		Game.Stage("stage_1");
		Game.Tap("ground_1", 0.1f);
		Assert.Equal("PopGround", Game.Find("ground_1").GetComponent<Animation>().playing);
		Assert.Equal("Sound/pop_ground", Game.Audio("SceneManager").lastOneShot.name);
		Game.Tap("ground_8", 0.1f);
		Assert.True(Game.Find("ground_8").transform.Find("hint").gameObject.activeSelf);
		Game.Play("click wall_n/front", "wait 6");
		Assert.Equal("PopWall", Game.Find("wall_n").GetComponent<Animation>().playing);
		// The stage sits at height 0: ground_6 reads its built height of 10 in the contact test.
		// So ground_9, built at 16 and now at 18, has been raised by 2 after the wall was pushed.
		Assert.Equal(18, Game.Y("ground_9"), 3);
	}

	[Fact]
	public void A_scenario_runs_its_effects_in_time_then_completes()
	{
		Game.Stage("test_generic");
		Game.Tap("tap_show_item", 1.5f);
		Assert.True(Game.Effect);
		// The effect bars are built fully transparent; an alpha of 1 after 1.5 s shows the
		// scenario has faded them in and taken the camera off the player.
		Assert.Equal(1, Game.Find("CanvasEffect/top_image").GetComponent<Image>().color.a, 3);
		Assert.False(Game.Find("MainCamera").GetComponent<MainCamera>().followPlayer);
		Game.Play("wait 3");
		Assert.InRange(Game.Find("wall_item").transform.position.z, 5, 9);
		Assert.True(Game.Find("wall_item/item").activeSelf);
		Game.Play("wait 7");
		Assert.False(Game.Effect);
		Assert.True(Game.Find("MainCamera").GetComponent<MainCamera>().followPlayer);
		// Ten seconds after the tap, the wall is back at z 0, the bars are clear again and the
		// camera follows the player once more.
		Assert.Equal(0, Game.Find("wall_item").transform.position.z, 3);
		Assert.True(Game.Find("wall_item/item").GetComponent<Rigidbody>().useGravity);
		Assert.Equal(0, Game.Find("CanvasEffect/top_image").GetComponent<Image>().color.a, 3);
	}

	[Fact]
	public void Turning_the_stage_hides_the_near_walls_and_keeps_the_girl_facing_the_camera()
	{
		Game.Stage("stage_1");
		Game.Play("press ButtonTurnLeft", "wait 1");
		// Stage starts with no turn, so one left turn leaves it at 90 degrees.
		Assert.Equal(90, Game.Find("Stage").transform.eulerAngles.y, 3);
		// After the turn the hidden wall is the north one, so the two backs swap layers.
		Assert.Equal(2, Game.Find("wall_n/back").layer);
		Assert.Equal(0, Game.Find("wall_s/back").layer);
		// Player is a child of Stage, so a world angle of 0 while Stage is at 90 means the girl
		// has been turned back against the stage's turn.
		Assert.Equal(0, Game.Find("Player").transform.eulerAngles.y, 3);
		Assert.False(GameSingleton.StatusManager.isNowTurnGround);
	}

	[Fact]
	public void An_item_is_picked_up_chosen_and_used()
	{
		Game.Stage("stage_1");
		Game.Play("collide ground_2/key Player", "wait 2.1");
		Assert.Equal("Image/item/key", Game.Sprite("ButtonStage_1"));
		// GameObject converts to false once the key is destroyed or no longer found.
		Assert.False(Game.Find("ground_2/key"));
		Game.Play("press ItemSelectButton");
		Assert.True(Game.Find("CanvasItemSelect").GetComponent<Canvas>().enabled);
		Game.Play("press ButtonStage_1", "wait 0.3");
		Assert.Equal("Image/item/key_selected", Game.Sprite("ItemSelectButton"));
		Game.Tap("ground_3", 5);
		// ground_3 is built at 4 and ground_4 at 6. The key event drops the first to 1.5, lifts
		// the second to 8, then spends the key.
		Assert.Equal(1.5, Game.Y("ground_3"), 3);
		Assert.Equal(8, Game.Y("ground_4"), 3);
		Assert.False(GameSingleton.ItemManager.haveItem("key"));
		Assert.Equal("Image/ui/no_item", Game.Sprite("ButtonStage_1"));
	}

	[Fact]
	public void Hints_come_in_order_from_the_menu()
	{
		Game.Stage("stage_1");
		Game.Play("press ButtonMenu");
		Assert.NotNull(Game.Find("CanvasDialogMenu"));
		Game.Play("press ButtonHint", "press ButtonShowHint");
		Assert.Null(Game.Find("CanvasDialogMenu"));
		// The first hint comes straight after the menu closes.
		Assert.Equal("床に落ちている鍵を拾ってみよう。", Game.Text("TextHint"));
		Game.Play("press ButtonNextHint", "press ButtonNextHint");
		Assert.Equal("床のボタンに乗るとクリア！", Game.Text("TextHint"));
		// After two Next presses the third hint is the last, so its Next button is no longer
		// active.
		Assert.Null(Game.Find("ButtonNextHint"));
		Game.Play("press ButtonCloseHintContents");
		Assert.Null(Game.Find("TextHint"));
	}

	[Fact]
	public void Clearing_saves_and_returns_to_the_map_with_the_next_stage_open()
	{
		Game.Stage("stage_1");
		Game.Play("collide ground_5/bottom/button Player", "wait 0.1");
		Assert.NotNull(Game.Find("CanvasDialog"));
		Assert.False(Game.Audio("BgmManager").isPlaying);
		Game.Play("press ButtonReturnMap", "wait 0.1");
		Assert.Contains("\"stage_1\":{\"stage_id\":\"stage_1\",\"isClear\":true", Game.Save());
		Assert.NotNull(Game.Find("Map/stage_2"));
		Assert.Equal(0, Game.Find("Map/stage_2").transform.position.magnitude, 3);
	}

	[Fact]
	public void The_save_file_round_trips_and_a_missing_one_starts_fresh()
	{
		Game.Start(Cleared);
		SaveManager save = GameSingleton.SaveManager;
		SaveObject read = save.getSave();
		Assert.True(read.dicStageInfo["stage_1"].isMine);
		Assert.Equal("global", read.dicItem["hammer"].type);
		Assert.Equal(1, save.getMineCount());
		read.dicStageInfo["stage_2"].setClear();
		save.setSave(read);
		// A new SaveManager reads the file that setSave wrote, which shows the change reached
		// disk. Once the file is deleted, getSave starts with no stages.
		Assert.True(new SaveManager().getSave().dicStageInfo["stage_2"].isClear);
		File.Delete(Game.saveFolder + "/Tactics/setting.dat");
		Assert.Empty(save.getSave().dicStageInfo);
	}

	[Fact]
	public void Contact_objects_answer_the_girl()
	{
		Game.Stage("stage_1");
		Game.Play("enter ground_6/hover_event Player");
		// Entering hover_event lowers ground_6 from its built 10 to 8 and slows the girl with a
		// drag of 30; leaving raises it back to 10.
		Assert.Equal(8, Game.Y("ground_6"), 3);
		Assert.Equal(30, Game.Find("Player").GetComponent<Rigidbody>().drag);
		Game.Play("exit ground_6/hover_event Player");
		Assert.Equal(10, Game.Y("ground_6"), 3);
		Game.Play("enter ground_7/trigger_event Player");
		Assert.Equal(15, Game.Find("ground_7/trigger_event").GetComponent<BoxCollider>().size.x);
		Game.Play("exit ground_7/trigger_event Player", "collide step Player", "exit step Player");
		// The trigger's collider widens to 15 while the girl is inside. After she leaves and
		// touches step, it is back to 1 and her drag to 3.
		Assert.Equal(1, Game.Find("ground_7/trigger_event").GetComponent<BoxCollider>().size.x);
		Assert.Equal(3, Game.Find("Player").GetComponent<Rigidbody>().drag);
		Game.Play("collide ground_7/mine Player", "wait 2.1");
		Assert.True(GameSingleton.SaveManager.getStageInfo("stage_1").isMine);
		Game.Play("collide ground_5/bottom/button Player");
		Assert.NotNull(Game.Find("CanvasDialog"));
	}

	[Fact]
	public void The_character_viewer_turns_and_animates_the_girl_and_quits()
	{
		Game.Start();
		Game.Play("load viewer", "gui <<", "wait 0.9");
		// After 0.9 s the << button has turned the girl to 90 degrees, checked to one decimal
		// place.
		Assert.Equal(90, Game.Find("FoxyGirl").transform.eulerAngles.y, 1);
		Game.Play("gui Stop", "gui Run");
		Assert.Equal("Run", Game.Find("FoxyGirl").GetComponent<Animation>().playing);
		Assert.Equal(WrapMode.Loop, Game.Find("FoxyGirl").GetComponent<Animation>().wrapMode);
		// command returns false once Application.quit is set, so Escape must quit within the frame
		// that follows the key.
		Assert.False(UnityPlayer.command("key Escape"));
	}
}
