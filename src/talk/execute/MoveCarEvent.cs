/*
 * Moves the move_car object to x -190 over 20 s, starting after a 2 s delay. A looping drag sound
 * plays under the move, and a one-shot don_1 sound plays at 20 s. The audio stop at 20 s carries
 * the finishScenario callback to the scene manager's object. onComplete then gives the camera back
 * to the player, clears isNowEffect and closes the effect screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveCarEvent : Scenario
{

	public MoveCarEvent()
	{
	}

	public override void fire()
	{
		EffectClip clip = new EffectClip ();

		GameObject car =  GameSingleton.EventManager.getTargetGameObject("move_car");

		clip.add (new EffectAudio (new Dictionary<string, object> () {
				{ "action", "play" },
				{ "delay", 2f},
				{ "volume", 1f },
				{ "loop", true },
				{ "clip", "stone_drag2" },
			}));

		// The move runs from 2 s to 22 s on the clip's timeline.
		clip.add (new EffectObject (new Dictionary<string, object> () {
				{ "action", "position" },
				{ "time", 20f },
				{ "delay", 2f },
				{ "x", -190f },
				{ "target_object", car },
			}));

		// The callback is tied to this stop at 20 s, not to the end of the move.
		clip.add (new EffectAudio (new Dictionary<string, object> () {
				{ "action", "stop" },
				{ "delay", 20f},
				{ "oncomplete", "finishScenario" },
				{ "oncompleteparams", this },
				{ "oncompletetarget", GameSingleton.SceneManager.gameObject }
			}));

		clip.add (new EffectAudio (new Dictionary<string, object> () {
				{ "action", "play" },
				{ "delay", 20f},
				{ "volume", 1f },
				{ "loop", false },
				{ "clip", "don_1" },
			}));

		GameSingleton.EffectManager.setEffectScreen (true);
		GameSingleton.EffectManager.play(clip);
	}

	public override void onComplete()
	{
		// No object is shown or hidden here; only the camera, status and effect-screen state are
		// restored.
		GameObject.Find ("MainCamera").GetComponent<MainCamera>().followPlayer = true;
		GameSingleton.StatusManager.isNowEffect = false;
		GameSingleton.EffectManager.setEffectScreen (false);
		base.onComplete ();
	}
}
