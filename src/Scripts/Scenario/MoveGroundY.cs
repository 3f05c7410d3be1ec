/*
 * Scenario that shows a target ground moving vertically: the camera moves to it over 2 s, a
 * looping drag sound starts at 2 s while the ground moves using the y value over 2 s, the sound
 * stops at 4 s, and the camera returns to the Player over 1 s, whose completion calls
 * finishScenario. onComplete restores camera follow and releases the effect lock and screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveGroundY : Scenario{

	public MoveGroundY(){

	}

	public override void fire(){

		EffectClip clip = new EffectClip();
	

		// Parsed with the current culture; param must contain y, target_object and move.
		float move_y = float.Parse(param["y"]);
	
		
		GameObject target_ground = GameSingleton.EventManager.getTargetGameObject(param["target_object"]);

		clip.add(new EffectCamera( new Dictionary<string, object>(){
			{"action", "move"},
			{"time", 2.0f},
			{"target_object", target_ground},
			
			
		}));
		
		
		clip.add(new EffectAudio( new Dictionary<string, object>(){
			{"action", "play"},
			{"delay", 2.0f},
			{"volume", 1.0f},
			{"loop", true},
			{"clip", "stone_drag2"},
			
		}));

		if (param["move"] == "up") {
			clip.add(new EffectObject( new Dictionary<string, object>(){
			{"action", "position"},
				{"time", 2.0f},
				{"delay", 2.0f},
				{"y", move_y},
				{"target_object", target_ground},
				
				
			}));		
		} else {
			clip.add(new EffectObject( new Dictionary<string, object>(){
			{"action", "position"},
				{"time", 2.0f},
				{"delay", 2.0f},
				{"y", move_y},
				{"target_object", target_ground},
				
				
			}));	
}
		
		clip.add(new EffectAudio( new Dictionary<string, object>(){
			{"action", "stop"},
			{"delay", 4.0f},
			
		}));
		
		clip.add(new EffectCamera( new Dictionary<string, object>(){
			{"action", "move"},
			{"time", 1.0f},
			{"delay", 4.0f},
			{"target_object", GameObject.Find("Player")},
			{"oncomplete", "finishScenario"},
			{"oncompleteparams", this},
			{"oncompletetarget", GameSingleton.SceneManager.gameObject},
			
		}));

		// The effect screen is turned on before playing and turned off again in onComplete.
		GameSingleton.EffectManager.setEffectScreen(true);
		
		GameSingleton.EffectManager.play(clip);
	}
	
	public override void onComplete(){

		Debug.Log ("oncomplete");

		GameObject.Find("MainCamera").GetComponent<MainCamera>().followPlayer = true;
	
		GameSingleton.StatusManager.isNowEffect = false;
	
		GameSingleton.EffectManager.setEffectScreen(false);
	
		base.onComplete();
	}

}
