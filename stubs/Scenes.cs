// Stand-in for the Unity player (see UnityPlayer.cs): the scenes and prefabs that Unity's editor
// would hold, as the plainest set of objects, components and UI wiring that the game's scripts
// look up. Buttons call the public handlers the way Unity's onClick wiring would. Engine scenes
// are not copied from anywhere; art is missing and comes back as blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NendUnityPlugin.AD;

public static partial class UnityPlayer
{
	static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();

	static void register()
	{
		scene("title", title);
		scene("stage_select", stage_select);
		scene("loading", loading);
		scene("review", () => go("Review"));
		scene("viewer", viewer);
		prefab("Prefab/object/Button", () => go("Button", typeof(Button), typeof(BoxCollider)));
		prefab("Prefab/object/HoverEvent", () => go("HoverEvent", typeof(HoverEvent), typeof(BoxCollider)));
		prefab("Prefab/object/TriggerEvent", () => go("TriggerEvent", typeof(TriggerEvent), typeof(BoxCollider)));
		prefab("Stage/stage_1", stage_1);
		prefab("Stage/stage_2", stage_2);
	}

	public static void scene(string name, Action build)
	{
		Engine.scenes[name] = () => {
			made.Clear();
			build();
		};
	}

	public static void prefab(string path, Func<GameObject> build)
	{
		Resources.register(path, () => {
			made.Clear();
			return build();
		});
	}

	// the object at a path of names, made with its parents where missing, with these components
	public static GameObject go(string path, params Type[] components)
	{
		if (!made.TryGetValue(path, out GameObject g)) {
			int cut = path.LastIndexOf('/');
			made[path] = g = new GameObject(path.Substring(cut + 1));
			if (cut > 0) {
				g.transform.parent = go(path.Substring(0, cut)).transform;
				g.transform.localPosition = Vector3.zero;
			}
		}
		foreach (Type type in components) g.AddComponent(type);
		return g;
	}

	public static GameObject go(string path, Vector3 localPosition, params Type[] components)
	{
		GameObject g = go(path, components);
		g.transform.localPosition = localPosition;
		return g;
	}

	static GameObject button(string path, Action onClick)
	{
		GameObject g = go(path, typeof(Image), typeof(UnityEngine.UI.Button));
		if (onClick != null) g.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(onClick);
		return g;
	}

	static GameObject image(string path, Color color)
	{
		GameObject g = go(path, typeof(Image));
		g.GetComponent<Image>().color = color;
		return g;
	}

	// a block of ground whose top takes taps; its Ground script says what a tap does
	public static Ground ground(string path, Vector3 localPosition)
	{
		GameObject g = go(path, localPosition, typeof(Ground), typeof(Animation));
		g.GetComponent<Animation>().AddClip(new AnimationClip(), "PopGround");
		go(path + "/top", new Vector3(0, 0.5f, 0), typeof(SurfaceGround), typeof(BoxCollider), typeof(MeshRenderer));
		go(path + "/bottom", new Vector3(0, -0.5f, 0));
		return g.GetComponent<Ground>();
	}

	// a wall whose front takes taps; hidden, its back lets taps through
	public static Wall wall(string path, string tag, Vector3 localPosition, Vector3 backPosition)
	{
		GameObject w = go(path, localPosition, typeof(Wall), typeof(Animation));
		w.tag = tag;
		w.GetComponent<Animation>().AddClip(new AnimationClip(), "PopWall");
		go(path + "/front", typeof(SurfaceWall), typeof(BoxCollider), typeof(MeshRenderer));
		go(path + "/back", backPosition, typeof(BoxCollider), typeof(MeshRenderer));
		return w.GetComponent<Wall>();
	}

	public static GameObject target(GameObject g, string name)
	{
		g.AddComponent<EventTarget>().name = name;
		return g;
	}

	static void clips(GameObject character)
	{
		foreach (string name in new[] { "Idle", "Idle02", "Walk", "Run", "Jump", "Attack", "Skill", "Attacked", "Down" }) {
			character.GetComponent<Animation>().AddClip(new AnimationClip(), name);
		}
	}

	static void title()
	{
		TitleManager manager = go("TitleManager", typeof(TitleManager)).GetComponent<TitleManager>();
		go("Canvas", typeof(Canvas));
		go("Canvas/TitleImage", typeof(Image)).GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/ui/title");
		button("Canvas/ButtonInitialize", manager.GameInitialize);
		image("Canvas/FlashImage", Color.black);
		go("BgmTitle", typeof(AudioSource));
		go("SoundStart", typeof(AudioSource)).GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sound/start");
	}

	static void stage_select()
	{
		SelectStageManager manager = null;
		for (int i = 1; i <= 2; i++) {
			string stage = "Map/stage_" + i;
			go(stage, new Vector3(i - 1, 2 + 10 * (i - 1), 0));
			go(stage + "/stage_obj", typeof(BoxCollider), typeof(MapStageObject)).GetComponent<MapStageObject>().stage_id = i;
			go(stage + "/stage_obj/Circle", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Image/SelectStage/map_icon1");
			go(stage + "/stage_obj/Circle/flag", typeof(SpriteRenderer));
		}
		go("Camera", typeof(Camera), typeof(FlickMove)).tag = "MainCamera";
		go("Canvas", typeof(Canvas));
		go("Canvas/TextStageName", typeof(Text));
		button("Canvas/ButtonStart", null).AddComponent<ButtonStageSelect>();
		button("Canvas/ButtonClose", () => manager.closeDialog());
		go("CanvasMap", typeof(Canvas));
		go("CanvasMap/mine_num", typeof(Text));
		manager = go("SelectStageManager", typeof(SelectStageManager)).GetComponent<SelectStageManager>();
	}

	// the play scene: SceneManager puts the stage prefab under Stage
	static void loading()
	{
		SceneManager manager = go("SceneManager", typeof(SceneManager), typeof(EffectManager), typeof(AudioSource)).GetComponent<SceneManager>();
		go("MainCamera", typeof(Camera), typeof(MainCamera)).tag = "MainCamera";
		go("Stage/Player", new Vector3(0, 1, 0), typeof(Player), typeof(Rigidbody), typeof(BoxCollider)).layer = 2;
		clips(go("Stage/Player/Girl/FoxyGirl_Static", typeof(Animation)));
		go("ItemView");
		AudioSource bgm = go("BgmManager", typeof(BgmManager), typeof(AudioSource)).GetComponent<AudioSource>();
		bgm.clip = Resources.Load<AudioClip>("Bgm/stage");
		bgm.loop = true;
		bgm.Play();
		go("UnityAds", typeof(UnityAdsScript));
		go("NendAdBanner", typeof(NendAdBanner));

		go("Canvas", typeof(Canvas));
		button("Canvas/ItemSelectButton", () => manager.openItemSelect(true));
		button("Canvas/ButtonMenu", manager.showMenuDialog);
		button("Canvas/ButtonTurnLeft", () => manager.turnStage("left"));
		button("Canvas/ButtonTurnRight", () => manager.turnStage("right"));
		go("CanvasItemSelect", typeof(Canvas));
		for (int i = 1; i < 4; i++) {
			button("CanvasItemSelect/ButtonGlobal_" + i, null).AddComponent<ButtonImage>();
			button("CanvasItemSelect/ButtonStage_" + i, null).AddComponent<ButtonImage>();
		}
		button("CanvasItemSelect/ButtonCloseItemSelect", manager.closeItemSelect);
		go("CanvasDialogMenu", typeof(Canvas));
		button("CanvasDialogMenu/ButtonHint", manager.show_hint);
		button("CanvasDialogMenu/ButtonGiveup", manager.giveup);
		button("CanvasDialogMenu/ButtonDebugClear", () => manager.debug("clear"));
		button("CanvasDialogMenu/ButtonCloseMenu", manager.closeMenuDialog);
		go("CanvasDialogHint", typeof(Canvas));
		button("CanvasDialogHint/ButtonShowHint", manager.showHintContents);
		button("CanvasDialogHint/ButtonHintAd", manager.show_hint_ad);
		button("CanvasDialogHint/ButtonCloseHint", manager.hide_hint);
		go("CanvasDialogHintContents", typeof(Canvas));
		go("CanvasDialogHintContents/TextHint", typeof(Text));
		button("CanvasDialogHintContents/ButtonNextHint", manager.showHintContents);
		button("CanvasDialogHintContents/ButtonCloseHintContents", manager.hideHintContents);
		go("CanvasDialog", typeof(Canvas));
		button("CanvasDialog/ButtonReturnMap", manager.clearAndReturnMap);
		go("CanvasEffect", typeof(Canvas));
		image("CanvasEffect/top_image", new Color(0, 0, 0, 0));
		image("CanvasEffect/bottom_image", new Color(0, 0, 0, 0));
		go("CanvasEnding", typeof(Canvas));
		image("CanvasEnding/EndingImage", new Color(1, 1, 1, 0));
		image("CanvasEnding/FlashImage", new Color(1, 1, 1, 0));
	}

	// the character viewer
	static void viewer()
	{
		GameObject character = go("FoxyGirl", typeof(Animation));
		clips(character);
		TargetRotation rotation = go("Viewer", typeof(TargetRotation)).GetComponent<TargetRotation>();
		rotation.rotTarget = character;
		rotation.aniTarget = character;
	}

	// the sample stage that goes with EventMap/stage_1.json; each tappable face stands on a row
	// of its own, so that a tap finds it from any side
	static GameObject stage_1()
	{
		GameObject stage = go("stage_1");
		ground("stage_1/ground_1", new Vector3(0, 0, 0));
		ground("stage_1/ground_2", new Vector3(2, 2, 0));
		go("stage_1/ground_2/key", new Vector3(0, 1, 0), typeof(Item)).GetComponent<Item>().item_prefab = "key";
		Ground ground_3 = ground("stage_1/ground_3", new Vector3(4, 4, 0));
		target(ground_3.gameObject, "ground_3");
		ground_3.click_event = "use_key";
		ground_3.event_item = "key";
		ground_3.event_type = "once";
		target(ground("stage_1/ground_4", new Vector3(6, 6, 0)).gameObject, "ground_4");
		go("stage_1/ground_4/hammer", new Vector3(0, 1, 0), typeof(Item)).GetComponent<Item>().item_prefab = "hammer";
		Ground ground_5 = ground("stage_1/ground_5", new Vector3(8, 8, 0));
		ground_5.ground_type = "button";
		ground_5.fire_event = "clear";
		Ground ground_6 = ground("stage_1/ground_6", new Vector3(10, 10, 0));
		ground_6.ground_type = "hover_event";
		ground_6.fire_event = "hover";
		Ground ground_7 = ground("stage_1/ground_7", new Vector3(12, 12, 0));
		ground_7.ground_type = "trigger_event";
		ground_7.fire_event = "trigger";
		go("stage_1/ground_7/mine", new Vector3(0, 1, 0), typeof(Item)).GetComponent<Item>().item_prefab = "mine";
		Ground ground_8 = ground("stage_1/ground_8", new Vector3(14, 14, 0));
		ground_8.event_var_key = "power";
		ground_8.event_var_value = "on";
		ground_8.click_event = "show_hint";
		ground_8.event_type = "once";
		go("stage_1/ground_8/hint", new Vector3(0, 1, 0), typeof(MeshRenderer)).SetActive(false);
		target(ground("stage_1/ground_9", new Vector3(16, 16, 0)).gameObject, "ground_9");
		Wall wall_n = wall("stage_1/wall_n", "N_wall", new Vector3(0, 18, 4), new Vector3(0, 0, 0.5f));
		wall_n.click_event = "push_wall";
		wall_n.event_type = "once";
		wall("stage_1/wall_e", "E_wall", new Vector3(4, 20, 0), new Vector3(0.5f, 0, 0));
		// in front of ground_8: hidden, its back lets the tap through
		wall("stage_1/wall_s", "S_wall", new Vector3(14, 22, -4), new Vector3(0, -7.5f, -0.5f));
		wall("stage_1/wall_w", "W_wall", new Vector3(-2, 24, 0), new Vector3(-0.5f, 0, 0));
		go("stage_1/step", new Vector3(0, 26, 0), typeof(Step), typeof(BoxCollider));
		return stage;
	}

	// the second stage that the map opens, with EventMap/stage_2.json
	static GameObject stage_2()
	{
		GameObject stage = go("stage_2");
		ground("stage_2/ground_1", new Vector3(0, 0, 0));
		Ground plate = ground("stage_2/ground_2", new Vector3(2, 2, 0));
		plate.ground_type = "button";
		plate.fire_event = "clear";
		return stage;
	}
}
