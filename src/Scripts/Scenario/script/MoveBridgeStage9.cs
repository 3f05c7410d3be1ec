/*
 * Raises or lowers a scene object by 6 units with a looping stone sound. The up or down state is
 * kept per object in the shared var "bridge_status_" plus the target name. The child
 * ColliderObstacle is at full scale while the object is down and at zero scale while it is up. The
 * camera is not moved, and the closing audio stop hands the scenario to the scene manager's
 * finishScenario.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class MoveBridgeStage9 : Scenario
{
	public MoveBridgeStage9 ()
	{
	
	}
	
	
	public override void fire() {
		EffectClip clip = new EffectClip();
		
		string target_object = param["target_object"];
		
		GameObject this_object = GameSingleton.EventManager.getTargetGameObject(param["target_object"]);
		
		clip.add(new EffectAudio(new Dictionary<string, object>(){
			{"action", "play"},
			{"delay",0.0f},
			{"volume", 1.0f},
			{"loop",true},
			{"clip","stone_drag2"}
		}));
		
		// An empty value counts as "down", so the first run raises the object.
		string bridge_status = GameSingleton.EventManager.getVar("bridge_status_" + target_object);
		if( bridge_status == string.Empty){
			bridge_status = "down";
		}
		
		float config_y = 0.0f;
		
		
		// Transform.Find returns null for a missing child, so the target needs a child named
		// ColliderObstacle.
		GameObject collider_obstacle = this_object.transform.Find("ColliderObstacle").gameObject;
		
		if( bridge_status == "up"){
			config_y = -6.0f;
			bridge_status = "down";
			collider_obstacle.transform.localScale = Vector3.one;
		}else{
			config_y = 6.0f;
			bridge_status = "up";
			collider_obstacle.transform.localScale = Vector3.zero;
		}
		
		GameSingleton.EventManager.setVar("bridge_status_" + target_object, bridge_status);
		
		
		clip.add(new EffectObject(new Dictionary<string, object>(){
			{"action","position"},
			{"time",2.0f},
			{"delay",0.0f},
			{"y",config_y},
			{"target_object",this_object}
		}));
		
		
		// Delay 2 is the move's delay plus its time (0 + 2).
		clip.add(new EffectAudio(new Dictionary<string, object>(){
			{"action", "stop"},
			{"delay",2.0f},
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
