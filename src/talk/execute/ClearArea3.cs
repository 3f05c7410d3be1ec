/*
 * Plays the one-time sequence for clearing area 3, keyed on the event variable clear_area_3. fire
 * shows area4. It then plays a clip that moves area_3_ground to y 195 from 2 s to 22 s under a
 * looping drag sound. At 22 s the loop stops, don_1 plays once and the completion callback targets
 * the scene manager's object. onComplete runs either at the end of the clip or right away when the
 * flag is already "true". It restores camera following and clears isNowEffect, then hides area3.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClearArea3 : Scenario
{

	public ClearArea3()
	{
	}

	public override void fire()
	{
		// A repeat fire finds "true" here and goes straight to completion.
		string clear = GameSingleton.EventManager.getVar ("clear_area_3");
		if (clear == "true") {
			onComplete ();
			return;
		}
		GameSingleton.EventManager.setVar("clear_area_3", "true");

		EffectClip clip = new EffectClip ();

		GameObject ground =  GameSingleton.EventManager.getTargetGameObject("area_3_ground");
		GameObject area4 =  GameSingleton.EventManager.getTargetGameObject("area4");
		area4.SetActive(true);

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
				{ "y", 195f },
				{ "target_object", ground },
			}));

		// The stop is timed at 2 + 20 = 22 s, the end of the ground move, and it carries the
		// scenario's completion callback.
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

		// Hiding area3 here means that area4, shown in fire, is the one left active.
		GameSingleton.EventManager.getTargetGameObject ("area3").SetActive (false);
		base.onComplete ();
	}
}
