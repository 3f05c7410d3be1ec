/*
 * Rotates the nine walls hint_wall_1 to hint_wall_9 to the y angle in parameter "y". Each wall
 * starts 0.2 seconds after the one before, while the camera looks at hint_wall_5 and a stone sound
 * loops. A y of 90 turns on the renderers of shield_1 to shield_3 before anything plays.
 * onComplete turns them off when the "y" text is "0".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class ShowWallHintStage6 : Scenario
{
	public ShowWallHintStage6 ()
	{
	
	}
	
	
	public override void fire(){
		EffectClip clip = new EffectClip();

		float y_rotate = float.Parse(param["y"]);
		
		// Here the value is compared as a parsed float, so "90" and "90.0" both match. onComplete
		// compares the raw text against "0".
		if( y_rotate == 90.0f){
			GameSingleton.EventManager.getTargetGameObject("shield_1").GetComponent<MeshRenderer>().enabled = true;
			GameSingleton.EventManager.getTargetGameObject("shield_2").GetComponent<MeshRenderer>().enabled = true;
			GameSingleton.EventManager.getTargetGameObject("shield_3").GetComponent<MeshRenderer>().enabled = true;
		}
		
		clip.add(new EffectCamera(new Dictionary<string, object>(){
			{"action", "move"},
			{"time",2.0f},
			{"target_object",GameSingleton.EventManager.getTargetGameObject("hint_wall_5")}
		}));
		
		clip.add(new EffectAudio(new Dictionary<string, object>(){
			{"action", "play"},
			{"delay",2.0f},
			{"volume", 1.0f},
			{"loop",true},
			{"clip","stone_drag2"}
		}));
		
		
		
		// The delays run 2.0, 2.2 and so on up to 3.6 for walls 1 to 9. The last wall's 2 second
		// turn ends at 5.6, before the sound stops at 6.
		float delay = 2.0f;
		
		for( var i=1; i<10; i++){
			
			GameObject hintObject = GameSingleton.EventManager.getTargetGameObject("hint_wall_" + i);
			
			clip.add(new EffectObject(new Dictionary<string, object>(){
				{"action","rotate"},
				{"time",2.0f},
				{"delay",delay},
				{"y",y_rotate},
				{"target_object",hintObject}
			}));
			
			delay += 0.2f;
		}
		
		clip.add(new EffectAudio(new Dictionary<string, object>(){
			{"action", "stop"},
			{"delay",6.0f}
		}));
		
		clip.add(new EffectCamera(new Dictionary<string, object>(){
			{"action", "move"},
			{"time",1.0f},
			{"delay",6.0f},
			{"target_object",GameObject.Find("Player")},
			{"oncomplete","finishScenario"},
			{"oncompleteparams",this},
			{"oncompletetarget",GameSingleton.SceneManager.gameObject}
		}));
		
		GameSingleton.EffectManager.setEffectScreen(true);
		GameSingleton.EffectManager.play(clip);
	}
	
	
	public override void onComplete(){
		
		if( param["y"] == "0"){
			GameSingleton.EventManager.getTargetGameObject("shield_1").GetComponent<MeshRenderer>().enabled = false;
			GameSingleton.EventManager.getTargetGameObject("shield_2").GetComponent<MeshRenderer>().enabled = false;
			GameSingleton.EventManager.getTargetGameObject("shield_3").GetComponent<MeshRenderer>().enabled = false;
		}
		
		GameObject.Find("MainCamera").GetComponent<MainCamera>().followPlayer = true;
		
		GameSingleton.StatusManager.isNowEffect = false;
		GameSingleton.EffectManager.setEffectScreen(false);
		base.onComplete();
	}
}
