/*
 * Plays the one-time sequence for clearing area 2, guarded by the event variable clear_area_2.
 * fire shows area3 at once. It then plays a clip that moves area_2_ground to y 190 over 20 s with
 * a looping drag sound. At 22 s the clip stops the loop, plays a one-shot sound and calls back
 * finishScenario on the scene manager's object. onComplete restores camera following and the
 * status flag, closes the effect screen and hides area2.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClearArea2 : Scenario
{

	public ClearArea2()
	{
	}

	public override void fire()
	{
		// If the area was already cleared, no clip plays and onComplete runs at once.
		string clear = GameSingleton.EventManager.getVar ("clear_area_2");
		if (clear == "true") {
			onComplete ();
			return;
		}
		// Setting the flag before playing makes a second fire skip straight to completion.
		GameSingleton.EventManager.setVar("clear_area_2", "true");

		EffectClip clip = new EffectClip ();

		GameObject ground =  GameSingleton.EventManager.getTargetGameObject("area_2_ground");
		GameObject area3 =  GameSingleton.EventManager.getTargetGameObject("area3");
		// area3 is shown before the clip starts, so it is already present while the ground moves.
		area3.SetActive(true);

		clip.add (new EffectAudio (new Dictionary<string, object> () {
				{ "action", "play" },
				{ "delay", 2f},
				{ "volume", 1f },
				{ "loop", true },
				{ "clip", "stone_drag2" },
			}));

		clip.add (new EffectObject (new Dictionary<string, object> () {
				{ "action", "position" },
				{ "time", 20f },
				{ "delay", 2f },
				{ "y", 190f },
				{ "target_object", ground },
			}));

		// 22 = 2 s delay + 20 s move: the loop ends and the callback fires as the move finishes.
		clip.add (new EffectAudio (new Dictionary<string, object> () {
				{ "action", "stop" },
				{ "delay", 22f},
				{ "oncomplete", "finishScenario" },
				{ "oncompleteparams", this },
				{ "oncompletetarget", GameSingleton.SceneManager.gameObject }
			}));

		clip.add (new EffectAudio (new Dictionary<string, object> () {
				{ "action", "play" },
				{ "delay", 22f},
				{ "volume", 1f },
				{ "loop", false },
				{ "clip", "don_1" },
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

		// The cleared area is deactivated only now, after the clip has finished.
		GameSingleton.EventManager.getTargetGameObject ("area2").SetActive (false);
		base.onComplete ();
	}
}
