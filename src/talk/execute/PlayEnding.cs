/*
 * Runs the game ending. fire first resets progress: it clears the stage in the save data, clears
 * stage items and event variables, switches the music to "ending" and hides Canvas. Unless param
 * "play" is "false", it then builds one long clip in which every step is placed by an absolute
 * delay in seconds. The player walks to goal, four flowers move up one after another, and ending
 * screens with images, staff and credit pages are shown and hidden. The clip finally loads the
 * "review" scene at 203 s. No step carries a completion callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayEnding : Scenario
{

	public PlayEnding()
	{
	}

	public override void fire()
	{
		// These resets run before the "play" check, so they happen even when the animation is
		// skipped.
		GameSingleton.SaveManager.clearStage (GameManager.load_stage);

		GameSingleton.ItemManager.clearStageItem ();

		GameSingleton.EventManager.clearVar ();

		GameObject.Find ("BgmManager").GetComponent<BgmManager> ().play ("ending");
		GameObject.Find ("BgmManager").GetComponent<BgmManager> ().stop_loop ();
		GameObject.Find ("Canvas").SetActive (false);


		EffectClip clip = new EffectClip ();

		GameObject goal = GameSingleton.EventManager.getTargetGameObject ("goal");

		// With "false" the method returns with no clip played and without calling onComplete.
		if (param ["play"] == "false")
		{
			return;
		}

		// The player moves to goal between 1 s and 11 s. The walk animations at 1 s and 4.5 s and
		// the "Down" animation at 12 s are timed against this move.
		clip.add (new EffectPlayer (new Dictionary<string, object> () {
			{ "action", "move" },
			{ "target_object", goal },
			{ "time", 10f },
			{ "delay", 1f },
		}));


		GameObject obj = GameObject.Find ("Player").transform.Find("Girl/FoxyGirl_Static").gameObject;
		clip.add (new EffectAnim (new Dictionary<string, object> () {
			{ "anim", "Walk" },
			{ "target_object", obj },
			{ "delay", 1f }
		}));

		clip.add (new EffectAnim (new Dictionary<string, object> () {
			{ "anim", "Walk" },
			{ "target_object", obj },
			{ "delay", 4.5f }
		}));

		clip.add (new EffectAnim (new Dictionary<string, object> () {
			{ "anim", "Down" },
			{ "target_object", obj },
			{ "delay", 12f }
		}));
		

		GameObject ending_flower_1 = GameSingleton.EventManager.getTargetGameObject ("ending_flower_1");
		GameObject ending_flower_2 = GameSingleton.EventManager.getTargetGameObject ("ending_flower_2");
		GameObject ending_flower_3 = GameSingleton.EventManager.getTargetGameObject ("ending_flower_3");
		GameObject ending_flower_4 = GameSingleton.EventManager.getTargetGameObject ("ending_flower_4");

		// The flowers start 5 s apart (16, 21, 26, 31) and each moves for 4 s, so each one
		// finishes 1 s before the next starts.
		clip.add (new EffectObject (new Dictionary<string, object> () {
				{ "action", "position" },
				{ "delay", 16f },
				{ "time", 4f },
				{ "y", 10f },
				{ "target_object", ending_flower_1 },
		}));

		clip.add (new EffectObject (new Dictionary<string, object> () {
				{ "action", "position" },
				{ "delay", 21f },
				{ "time", 4f },
				{ "y", 10f },
				{ "target_object", ending_flower_2 },
		}));
		
		clip.add (new EffectObject (new Dictionary<string, object> () {
				{ "action", "position" },
				{ "delay", 26f },
				{ "time", 4f },
				{ "y", 10f },
				{ "target_object", ending_flower_3 },
		}));

		clip.add (new EffectObject (new Dictionary<string, object> () {
				{ "action", "position" },
				{ "delay", 31f },
				{ "time", 4f },
				{ "y", 10f },
				{ "target_object", ending_flower_4 },
		}));

		// The show step runs from 36 s to 44 s. Everything at 45 s (hiding CanvasEffect, area5 and
		// the banner, the end_f image and the back image) happens just after it.
		clip.add (new EffectEnding (new Dictionary<string, object> () {
				{ "action", "show" },
				{ "delay", 36f },
				{ "time", 8f },
		}));

		clip.add (new EffectEnable (new Dictionary<string, object> () {
				{ "action", "hide"},
				{ "target_object", GameObject.Find ("CanvasEffect") },
				{ "delay", 45f },
		}));

		clip.add (new EffectEnding (new Dictionary<string, object> () {
				{ "type", "white" },
				{ "action", "image"}, 
				{ "file", "Image/ending/end_f" }, 
				{ "delay", 45f },
			}));

		GameObject BackImage = GameSingleton.EventManager.getTargetGameObject ("EndingBackImage");
		clip.add (new EffectEnable (new Dictionary<string, object> () {
			{ "action", "show"},
			{ "target_object", BackImage },
			{ "delay", 45f },
		}));

		GameObject area5 = GameSingleton.EventManager.getTargetGameObject ("area5");

		clip.add (new EffectEnable (new Dictionary<string, object> () {
				{ "action", "hide"},
				{ "target_object", area5 },
				{ "delay", 45f },
			}));
		
		GameObject banner = GameObject.Find("NendAdBanner");
		// The banner hide is added only if the object exists in the scene.
		if (banner != null) {
			clip.add (new EffectNend (new Dictionary<string, object> () {
					{ "action", "hide"},
					{ "target_object", banner },
					{ "delay", 45f },
			}));
		}

		clip.add (new EffectEnding (new Dictionary<string, object> () {
				{ "action", "hide"},
				{ "delay", 47f },
				{ "time", 4f },
			}));

		clip.add (new EffectEnding (new Dictionary<string, object> () {
				{ "action", "show"},
				{ "delay", 68f },
				{ "time", 8f },
			}));

		// 68 + 8 + 0.1 = 76.1 s puts the staff image just after the 68 s show step ends at 76 s.
		clip.add (new EffectEnding (new Dictionary<string, object> () {
				{ "action", "image" },
				{ "file", "Image/ending/staff" },
				{ "delay", 68f + 8f + 0.1f },
			}));


		clip.add (new EffectEnding (new Dictionary<string, object> () {
				{ "action", "hide"},
				{ "delay", 77f },
				{ "time", 1f },
			}));


		// From here on delay is a running offset: 78. The image 1m comes at 82.1, then 2m at 94,
		// 3m at 110, 4m at 126, 5m at 142 and 6m at 158. The final show is at 178, fin at 179, the
		// hide from 183 to 186 and the scene load at 203.
		float delay = 68 + 10f;

		clip.add (new EffectEnding (new Dictionary<string, object> () {
				{ "action", "image" },
				{ "file", "Image/ending/1m" },
				{ "delay", delay + 4f + 0.1f },
			}));

		delay += 16;

		clip.add (new EffectEnding (new Dictionary<string, object> () {
				{ "action", "image" },
				{ "file", "Image/ending/2m" },
				{ "delay", delay },
			}));

		delay += 16;

		clip.add (new EffectEnding (new Dictionary<string, object> () {
				{ "action", "image" },
				{ "file", "Image/ending/3m" },
				{ "delay", delay },
			}));
		
		delay += 16;

		clip.add (new EffectEnding (new Dictionary<string, object> () {
				{ "action", "image" },
				{ "file", "Image/ending/4m" },
				{ "delay", delay },
			}));

		delay += 16;

		clip.add (new EffectEnding (new Dictionary<string, object> () {
				{ "type", "black" },
				{ "action", "image" },
				{ "file", "Image/ending/5m" },
				{ "delay", delay },
			}));

		delay += 16;

		clip.add (new EffectEnding (new Dictionary<string, object> () {
				{ "type", "black" },
				{ "action", "image" },
				{ "file", "Image/ending/6m" },
				{ "delay", delay },
			}));

		delay += 20;

		clip.add (new EffectEnding (new Dictionary<string, object> () {
				{ "action", "show" },
				{ "delay", delay },
				{ "time", 1f}
			}));


		clip.add (new EffectEnding (new Dictionary<string, object> () {
				{ "type", "black" },
				{ "action", "image" },
				{ "file", "Image/ending/fin" },
				{ "delay", delay + 1}
			}));

		clip.add (new EffectEnding (new Dictionary<string, object> () {
				{ "action", "hide" },
				{ "delay", delay + 5f},
				{ "time", 3f}
			}));

		delay += 25;

		// Loading the scene ends the ending; onComplete is never referenced by this clip.
		clip.add (new EffectLoad (new Dictionary<string, object> () {
			{ "scene", "review" },
			{ "delay", delay },
			}));

		GameSingleton.EffectManager.setEffectScreen (true);
		GameSingleton.EffectManager.play(clip);
	}

	public override void onComplete()
	{
		Debug.Log ("oncomplete");
		GameObject.Find ("MainCamera").GetComponent<MainCamera>().followPlayer = true;
		GameSingleton.StatusManager.isNowEffect = false;
		GameSingleton.EffectManager.setEffectScreen (false);
		base.onComplete ();
	}
}
