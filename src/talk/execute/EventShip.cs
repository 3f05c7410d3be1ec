/*
 * Turns or moves the ship puzzle object as one animated step, chosen by the "action" parameter.
 * fire points the camera at ShipObject and starts a drag sound. It then either rotates the ship by
 * 90° and stores the new angle in the event variable "rotate", or moves it along x if ShipManager
 * allows. Finally it stops the sound and returns the camera to the player, with the completion
 * callback on the scene manager. onComplete checks ShipManager: at position "48" it fires
 * finish_ship_clear or finish_ship_ng. Once finish_ship is "on", fire skips the animation
 * entirely.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventShip : Scenario
{

	public EventShip ()
	{
	}

	public override void fire ()
	{
		EffectClip clip = new EffectClip ();

		GameObject ship = GameSingleton.EventManager.getTargetGameObject ("ShipObject");

		string action = param ["action"];

		// finish_ship is set to "on" by the clear branch of FinishShip, which makes the puzzle
		// inert after it is solved.
		string ever = GameSingleton.EventManager.getVar("finish_ship");
		if (ever == "on") {
			onComplete ();
			return;
		}

		clip.add (new EffectCamera (new Dictionary<string, object> () {
			{ "action", "move" },
			{ "time", 0.5f },
			{ "target_object", ship }
		}));

		clip.add (new EffectAudio (new Dictionary<string, object> () {
				{ "action", "play" },
				{ "delay", 0.5f},
				{ "volume", 1f },
				{ "loop", true },
				{ "clip", "stone_drag2" },
			}));

		if (action == "rotate")
		{
			var turn = param["turn"];
			// The running angle lives in an event variable, so it persists between separate fires
			// of this scenario.
			var rot = float.Parse(GameSingleton.EventManager.getVar("rotate"));
			if (turn == "right") {
				// The angle steps by 90 and wraps at ±270 back to 0. Right: 180 → 270, then 270 →
				// 0. Left: -180 → -270, then -270 → 0. A positive angle turned left, such as 90,
				// also passes the > -270 test, giving 0.
				if (rot < 270) { rot += 90; } else { rot = 0; }
			} else {
				if (rot > -270) { rot -= 90; } else { rot = 0; }
			}

			GameSingleton.EventManager.setVar("rotate", "" + rot);

			clip.add (new EffectObject (new Dictionary<string, object> () {
					{ "action", "rotate" },
					{ "time", 2f },
					{ "delay", 0.5f},
					{ "y", rot },
					{ "target_object", ship },
				}));
		} else {

			// If checkEnableMove returns false, no move step is added, but the sound and the
			// camera return still play.
			bool ret = GameObject.Find ("ShipManager").GetComponent<ShipManager> ().checkEnableMove ();
			if (ret) {
				clip.add (new EffectObject (new Dictionary<string, object> () {
						{ "action", "position" },
						{ "time", 2f },
						{ "delay", 0.5f},
						{ "x", -10f },
						{ "target_object", ship },
					}));
			}
		}

		// Both branches animate from 0.5 s for 2 s, so stopping at 2.5 s matches their end.
		clip.add (new EffectAudio (new Dictionary<string, object> () {
				{ "action", "stop" },
				{ "delay", 2.5f },
			}));
		
		GameObject player = GameObject.Find ("Player");
		clip.add (new EffectCamera (new Dictionary<string, object> () {
				{ "action", "move" },
				{ "time", 0.5f },
				{ "delay", 2.5f },
				{ "target_object", player },
				{ "oncomplete", "finishScenario" },
				{ "oncompleteparams", this },
				{ "oncompletetarget", GameSingleton.SceneManager.gameObject }			
			}));

		GameSingleton.EffectManager.setEffectScreen (true);
		GameSingleton.EffectManager.play(clip);
	}

	public override void onComplete()
	{
		GameObject.Find ("MainCamera").GetComponent<MainCamera>().followPlayer = true;
		GameSingleton.StatusManager.isNowEffect = false;
		GameSingleton.EffectManager.setEffectScreen (false);

		ShipManager ship = GameObject.Find ("ShipManager").GetComponent<ShipManager> ();

		Debug.Log (ship.current);

		// The result is judged only when ShipManager reports position "48". At any other position
		// the scenario simply finishes.
		if (ship.current == "48")
		{
			if (ship.isClear)
			{
				Debug.Log ("CLEAR !!!!");
				string ever = GameSingleton.EventManager.getVar("finish_ship");
				// This guards against firing the clear event again once finish_ship is already
				// "on".
				if (ever != "on") {
					GameSingleton.EventManager.fireEvent ("finish_ship_clear", gameObj);
				}
			}
			else
			{
				Debug.Log ("NG");
				GameSingleton.EventManager.fireEvent ("finish_ship_ng", gameObj);
			}

		}


		base.onComplete ();
	}


}
