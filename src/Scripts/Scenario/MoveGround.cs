/*
 * Scenario that slides a target ground with a looping drag sound, optionally framing it with the
 * camera first. Every delay shifts by camera_delay, so with the camera on the timeline is camera
 * move 0 to 2 s, sound and move 2 to 4 s, sound stop at 4 s and camera return 4 to 6 s; without
 * it, move 0 to 2 s and stop at 2 s.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveGround : Scenario{

	public MoveGround(){

	}

	public override void fire(){

		EffectClip clip = new EffectClip();
	
		Debug.Log (param["target_object"]);

		string direction = param["direction"];

		GameObject target_ground = GameSingleton.EventManager.getTargetGameObject(param["target_object"]);
		// direction becomes the dictionary key paired with num, so direction "x" and num "3" add
		// the entry {"x", 3}; num is parsed with the current culture.
		float num = float.Parse(param["num"]);

		bool camera = false;
		if (param.ContainsKey ("camera") && param["camera"] == "true") {
			camera = true;
		}

		// クレイモア達大きな石をカメラでみせる力世のため
		float camera_delay = 0.0f;
		if (camera) {
			clip.add(new EffectCamera( new Dictionary<string, object>(){
				{"action", "move"},
				{"time", 2.0f},
				{"target_object", target_ground},
				
			}));
			camera_delay = 2.0f;
		}


		clip.add(new EffectAudio( new Dictionary<string, object>(){
			{"action", "play"},
			{"delay", 0.0f + camera_delay},
			{"volume", 1.0f},
			{"loop", true},
			{"clip", "stone_drag2"},
			
		}));

		clip.add(new EffectObject( new Dictionary<string, object>(){
			{"action", "position"},
			{"delay", 0.0f + camera_delay},
			{"time", 2.0f},
			{direction, num},
			{"target_object", target_ground},
			
		}));
		
		// Only one effect carries finishScenario: this audio stop when the camera is off, or the
		// final camera return when it is on.
		clip.add(new EffectAudio( new Dictionary<string, object>(){
			{"action", "stop"},
			{"delay", 2.0f + camera_delay},
			{"oncomplete", camera ? null : "finishScenario"},
			{"oncompleteparams", this},
			{"oncompletetarget", GameSingleton.SceneManager.gameObject},
			
		}));

		if (camera) {
			clip.add(new EffectCamera( new Dictionary<string, object>(){
				{"action", "move"},
				{"time", 2.0f},
				{"delay", 2.0f + camera_delay},
				{"target_object", GameObject.Find("Player")},
				{"oncomplete", "finishScenario"},
				{"oncompleteparams", this},
				{"oncompletetarget", GameSingleton.SceneManager.gameObject},
				
			}));
		}


		GameSingleton.EffectManager.setEffectScreen(true);

		GameSingleton.EffectManager.play(clip);
	}
	
	public override void onComplete(){
			
			GameObject.Find("MainCamera").GetComponent<MainCamera>().followPlayer = true;
			
			GameSingleton.StatusManager.isNowEffect = false;
			
			GameSingleton.EffectManager.setEffectScreen(false);
			
			base.onComplete();
	}


}
