/*
 * Turns the camera to a scene object and moves that object with a looping stone sound, then brings
 * the camera back to the player. Parameter "action" picks the motion: "updown" toggles a 10 unit
 * vertical move kept in the shared var bridge_status, and any other value steps a rotation kept in
 * the shared var rotate. The new state is stored as soon as fire runs, before any effect plays.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class MoveBridgeStage7 : Scenario
{
	public MoveBridgeStage7 ()
	{
	
	}
	
	
	public override void fire() {
		EffectClip clip = new EffectClip();
		
		GameObject target_object = GameSingleton.EventManager.getTargetGameObject(param["target_object"]);
		
		clip.add(new EffectCamera(new Dictionary<string, object>(){
			{"action", "move"},
			{"time",2.0f},
			{"target_object",target_object}
		}));
		
		
		clip.add(new EffectAudio(new Dictionary<string, object>(){
			{"action", "play"},
			{"delay",2.0f},
			{"volume", 1.0f},
			{"loop",true},
			{"clip","stone_drag2"}
		}));
		
		if( param["action"] == "updown"){
			// An empty bridge_status counts as "up". So the first run lowers the object by 10 and
			// stores "down", and the next run raises it by 10 and stores "up".
			string bridge_status = GameSingleton.EventManager.getVar("bridge_status");
			if( bridge_status == string.Empty){
				bridge_status = "up";
			}
			
			float config_y = 0.0f;
			
			if( bridge_status == "up"){
				config_y = -10.0f;
				bridge_status = "down";
			}else{
				config_y = 10.0f;
				bridge_status = "up";
			}
			
			GameSingleton.EventManager.setVar("bridge_status", bridge_status);
			
			clip.add(new EffectObject(new Dictionary<string, object>(){
				{"action","position"},
				{"time",2.0f},
				{"delay",2.0f},
				{"y",config_y},
				{"target_object",target_object}
			}));
		}else{
			
			// The angle steps by 90 through 0, 90, 180 and 270. An empty var starts at 90 and is
			// stepped at once, so the first run turns to 180. A stored "270" wraps to 0.
			float rotate_y = 0.0f;
			if( GameSingleton.EventManager.getVar("rotate") == string.Empty){
				rotate_y = 90.0f;
			}else{
				rotate_y = float.Parse(GameSingleton.EventManager.getVar("rotate"));
			}
			
			if( rotate_y < 270.0f){
				rotate_y += 90.0f;
			}else{
				rotate_y = 0.0f;
			}
			
			GameSingleton.EventManager.setVar("rotate", "" + rotate_y);
			
			clip.add(new EffectObject(new Dictionary<string, object>(){
				{"action","rotate"},
				{"time",2.0f},
				{"delay",2.0f},
				{"y",rotate_y},
				{"target_object",target_object}
			}));
		}
		
		// Delay 4 is the object move's delay plus its time (2 + 2).
		clip.add(new EffectAudio(new Dictionary<string, object>(){
			{"action", "stop"},
			{"delay",4.0f}
		}));
		
		// This last effect hands the scenario to the scene manager's finishScenario when it
		// completes.
		clip.add(new EffectCamera(new Dictionary<string, object>(){
			{"action", "move"},
			{"time",1.0f},
			{"delay",4.0f},
			{"target_object",GameObject.Find("Player")},
			{"oncomplete","finishScenario"},
			{"oncompleteparams",this},
			{"oncompletetarget",GameSingleton.SceneManager.gameObject}
		}));
		
		GameSingleton.EffectManager.setEffectScreen(true);
		GameSingleton.EffectManager.play(clip);
		
	}
	
	
	public override void onComplete(){
		Debug.Log("oncomplete");
		
		GameObject.Find("MainCamera").GetComponent<MainCamera>().followPlayer = true;
		
		GameSingleton.StatusManager.isNowEffect = false;
		GameSingleton.EffectManager.setEffectScreen(false);
		base.onComplete();
	}
}
