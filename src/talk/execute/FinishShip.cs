/*
 * Ends the ship puzzle in one of two ways, chosen by the "action" parameter. "clear" sets
 * finish_ship to "on", shows under_ground and moves the sea to y -12 over 4 s under a looping sea
 * sound. onComplete then deactivates the sea. Any other action plays a reset sequence for the ship
 * and calls ShipManager.init at once. In both branches, the final audio stop carries the
 * finishScenario callback to the scene manager's object.
 */
using UnityEngine;
using System.Collections.Generic;

public class FinishShip : Scenario
{

	public FinishShip()
	{
	}

	public override void fire()
	{
		string action = param ["action"];

		EffectClip clip = new EffectClip ();

		GameObject obj = GameSingleton.EventManager.getTargetGameObject ("sea");

		if (action == "clear") {
			// This is the flag EventShip checks to skip further ship moves and suppress a repeat
			// clear event.
			GameSingleton.EventManager.setVar ("finish_ship", "on");
			GameObject under =  GameSingleton.EventManager.getTargetGameObject ("under_ground");

			under.SetActive(true);

			clip.add (new EffectObject (new Dictionary<string, object> () {
					{ "action", "position" },
					{ "time", 4f },
					{ "y", -12f },
					{ "target_object", obj },
				}));

			clip.add (new EffectAudio (new Dictionary<string, object> () {
					{ "action", "play" },
					{ "delay", 0f },
					{ "volume", 1f },
					{ "loop", true },
					{ "clip", "move_sea" },
				}));

			// The stop comes at 4 s, the end of the sea move, and triggers completion.
			clip.add (new EffectAudio (new Dictionary<string, object> () {
					{ "action", "stop" },
					{ "delay", 4f},
					{ "oncomplete", "finishScenario" },
					{ "oncompleteparams", this },
					{ "oncompletetarget",  GameSingleton.SceneManager.gameObject }			
				}));
		}
		else {
			
			GameObject ship = GameSingleton.EventManager.getTargetGameObject ("ShipObject");

			clip.add (new EffectAudio (new Dictionary<string, object> () {
					{ "action", "play" },
					{ "delay", 0f },
					{ "volume", 1f },
					{ "loop", true },
					{ "clip", "move_sea" },
				}));

			clip.add (new EffectObject (new Dictionary<string, object> () {
					{ "action", "position" },
					{ "time", 2f },
					{ "delay", 0f },
					{ "y", -12f },
					{ "target_object", ship },
				}));

			clip.add (new EffectObject (new Dictionary<string, object> () {
					{ "action", "position" },
					{ "time", 2f },
					{ "delay", 2f },
					{ "x", 80.72f },
					{ "y", -12f },
					{ "z", 0f },
					{ "local", "false" },
					{ "target_object", ship },
				}));

			clip.add (new EffectObject (new Dictionary<string, object> () {
				{ "action", "position" },
				{ "time", 2f },
				{ "delay", 4f },
				{ "x", 80.72f },
				{ "y", -2.31f },
					{ "z", 0f },
					{ "local", "false" },
					{ "target_object", ship },
				}));

			// 6 s = the last step's 4 s delay + 2 s duration, so completion waits for the ship to
			// settle.
			clip.add (new EffectAudio (new Dictionary<string, object> () {
					{ "action", "stop" },
					{ "delay", 6f},
					{ "oncomplete", "finishScenario" },
					{ "oncompleteparams", this },
					{ "oncompletetarget",  GameSingleton.SceneManager.gameObject }			
				}));


			ShipManager ship_manager = GameObject.Find ("ShipManager").GetComponent<ShipManager> ();
			// This runs while the clip is being built, before any of the movement plays.
			ship_manager.init ();
		}

		GameSingleton.EffectManager.setEffectScreen (true);
		GameSingleton.EffectManager.play(clip);
	}

	public override void onComplete()
	{
		GameObject.Find ("MainCamera").GetComponent<MainCamera>().followPlayer = true;
		GameSingleton.StatusManager.isNowEffect = false;
		GameSingleton.EffectManager.setEffectScreen (false);

		string action = param ["action"];
		// param is read again here, so the same action value that chose the branch in fire decides
		// whether the sea is hidden.
		if (action == "clear") {
			GameObject obj = GameSingleton.EventManager.getTargetGameObject ("sea");
			obj.SetActive (false);
		}
	
		base.onComplete ();
	}
	

}
