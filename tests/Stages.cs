/*
 * Builds the three test stages as prefab factories under Stage/<id>. Each factory makes the stage
 * root and reads that stage's event map JSON from the output folder. It lays one tappable ground
 * per event in a column at x = -10, with click_event set to the event name. It then runs the
 * stage's own builder, which places the named objects its scenarios look up in a row from x = 20.
 * The static x counter holds that row's next slot and is reset in each factory.
 */
using System;
using System.IO;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;

// The stages the tests play, each with its EventMap/<id>.json: a ground for each event whose tap
// fires it ("tap_<event>", on rows of their own), and the objects that its scenarios look up.
static class Stages
{
	/// <summary>
	/// Slot index for place: the n-th object placed in a build sits at x = 20 + 4n, so the third
	/// one is at 28.
	/// </summary>
	static int x;

	/// <summary>
	/// Registers one factory per test stage id.
	/// </summary>
	public static void register()
	{
		stage("test_generic", generic);
		stage("test_puzzles", puzzles);
		stage("test_last", last);
	}

	static void stage(string id, Action<string> build)
	{
		UnityPlayer.prefab("Stage/" + id, () => {
			GameObject root = UnityPlayer.go(id);
			int row = 0;
			// Resetting here makes every stage start its row at x = 20, whichever stage was built
			// before.
			x = 0;
			// The map is read from Resources/EventMap/<id>.json next to the test binaries. A
			// missing file makes File.ReadAllText throw.
			using (JsonDocument map = JsonDocument.Parse(File.ReadAllText(AppContext.BaseDirectory + "Resources/EventMap/" + id + ".json"))) {
				foreach (JsonProperty e in map.RootElement.GetProperty("event").EnumerateObject()) {
					// row++ stacks the tap grounds 2 units apart in y (0, 2, 4, ...), away from
					// the placed objects.
					UnityPlayer.ground(id + "/tap_" + e.Name, new Vector3(-10, 2 * row++, 0)).click_event = e.Name;
				}
			}
			// The stage's builder runs after the tap grounds exist. generic hangs objects under
			// tap_open_chest and tap_break_pot.
			build(id);
			return root;
		});
	}

	// side by side, away from the taps
	static GameObject place(string path, params Type[] components)
	{
		return UnityPlayer.go(path, new Vector3(20 + 4 * x++, 0, 0), components);
	}

	static void targets(string stage, params string[] names)
	{
		// Each name is placed in the row and passed to UnityPlayer.target under that same name.
		foreach (string name in names) UnityPlayer.target(place(stage + "/" + name), name);
	}

	static void generic(string s)
	{
		targets(s, "door_1", "scop", "plate_simple", "block", "wall_item");
		// OpenDoor is the clip that the effects test and the door scenario expect door_1 to play.
		UnityPlayer.go(s + "/door_1", typeof(Animation)).GetComponent<Animation>().AddClip(new AnimationClip(), "OpenDoor");
		UnityPlayer.go(s + "/door_1/door/lock_key");
		UnityPlayer.go(s + "/door_1/door/left");
		UnityPlayer.go(s + "/door_1/door/right");
		// Built disabled so the open door's enabling of it can be seen.
		UnityPlayer.go(s + "/door_1/door/Plane", typeof(MeshCollider)).GetComponent<MeshCollider>().enabled = false;
		UnityPlayer.go(s + "/tap_open_chest/takara/Chest02_a_M");
		UnityPlayer.go(s + "/tap_open_chest/takara/lock_key");
		UnityPlayer.go(s + "/tap_break_pot/Pot");
		// Scale zero lets the pot test see the item grow to one when it falls.
		fallen(s + "/item").transform.localScale = Vector3.zero;
		// Inactive so that an EffectEnable show makes it active.
		fallen(s + "/wall_item/item").SetActive(false);
		// The plate at (6, 0, 6) is a button ground; the ride test expects the girl at (6, 1, 6).
		Ground plate = UnityPlayer.ground(s + "/plate", new Vector3(6, 0, 6));
		plate.ground_type = "button";
		UnityPlayer.target(plate.gameObject, "plate");
	}

	// an item that waits to fall
	static GameObject fallen(string path)
	{
		// The collider stays off until the item's effect turns it on.
		GameObject item = UnityPlayer.go(path, typeof(BoxCollider), typeof(Rigidbody));
		item.GetComponent<BoxCollider>().enabled = false;
		return item;
	}

	static void puzzles(string s)
	{
		targets(s, "turn_ground", "statue_1", "statue_2", "statue_3", "bridge_7", "bridge_9", "piller_1", "piller_2", "piller_3",
			"under_floor", "upper_floor", "HouseCameraPoint", "UnderGround", "move_ground_1", "move_ground_2", "move_ground_3",
			"sea", "move_board", "sea_obstacle_3", "sea_obstacle_4", "shield_1", "shield_2", "shield_3");
		// Nine hint walls, hint_wall_1 to hint_wall_9, for the wall hint scenario.
		for (int i = 1; i < 10; i++) targets(s, "hint_wall_" + i);
		// Shields start with renderers off, and the wall hint turns them on.
		for (int i = 1; i < 4; i++) UnityPlayer.go(s + "/shield_" + i, typeof(MeshRenderer)).GetComponent<MeshRenderer>().enabled = false;
		UnityPlayer.go(s + "/bridge_9/ColliderObstacle", typeof(BoxCollider));
		foreach (string name in new[] { "ColliderObstacle1", "ColliderObstacle2", "StageObjectBridge", "BridgeObstacle", "StageMoveGround", "StageObjectHouse", "WallObstacle" }) {
			place(s + "/" + name, typeof(BoxCollider));
		}
	}

	static void last(string s)
	{
		targets(s, "flower_1", "flower_2", "flower_3", "flower_4", "area1", "area2", "area3", "area4", "area5",
			"area_2_ground", "area_3_ground", "area_4_ground", "ShipObject", "sea", "under_ground", "move_car",
			"bridge_camera_target", "bridge_1", "bridge_2", "goal", "EndingBackImage",
			"ending_flower_1", "ending_flower_2", "ending_flower_3", "ending_flower_4");
		foreach (string name in new[] { "area_1_ground", "BridgeObstacle", "SuperBlockA", "SuperBlockB", "SuperBlockC", "SuperBlockD" }) place(s + "/" + name);
		place(s + "/ShipManager", typeof(ShipManager));
		place(s + "/SuperBlockManager", typeof(SuperBlockManagerStage18));
		GameObject dialog = place(s + "/BridgeDialog");
		// The close button calls closeBridgeDialog and the open button calls openBridge, both on
		// SceneManager.
		UnityPlayer.go(s + "/BridgeDialog/ButtonCloseBridge", typeof(UnityEngine.UI.Button)).GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => GameSingleton.SceneManager.closeBridgeDialog());
		UnityPlayer.go(s + "/BridgeDialog/ButtonOpenBridge", typeof(UnityEngine.UI.Button)).GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => GameSingleton.SceneManager.openBridge());
		// The dialog starts hidden, and BridgeGirl gets it as the dialog it shows when tapped.
		dialog.SetActive(false);
		place(s + "/BridgeGirl", typeof(BridgeGirl)).GetComponent<BridgeGirl>().dialog = dialog;
	}
}
