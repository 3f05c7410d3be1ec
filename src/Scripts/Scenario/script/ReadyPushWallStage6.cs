/*
 * Runs a switch puzzle that raises StageObjectBridge once switches 1, 5 and 9 are all on while a
 * master switch is on. Parameter "action" sets the master: "switch_on" turns it on and sets the
 * three to "off", and "switch_off" turns it off. Otherwise parameter "id" acts on one switch, and
 * "0" sets all three to off. When all three are on, BridgeObstacle is hidden and the bridge rises
 * to y 10 before the camera returns to the player.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class ReadyPushWallStage6 : Scenario
{
	public ReadyPushWallStage6 ()
	{
	
	}
	
	
	public override void fire() {
		EffectClip clip = new EffectClip();
		
		
		string action = param["action"];
		
		string bridge_finish = GameSingleton.EventManager.getVar("bridge_finish");
		
		// bridge_finish is stored before the sequence plays, so any call during or after the rise
		// stops here.
		if( bridge_finish == "done"){
			onComplete();
			return ;
		}
		
		if( action == "switch_on"){
			GameSingleton.EventManager.setVar("switch", "on");
			GameSingleton.EventManager.setVar("switch_1", "off");
			GameSingleton.EventManager.setVar("switch_5", "off");
			GameSingleton.EventManager.setVar("switch_9", "off");
			onComplete();
			return ;
		}else if( action == "switch_off"){
			GameSingleton.EventManager.setVar("switch", "off");
			onComplete();
			return ;
		}
		
		
		string id = param["id"];
		
		string switch_status = GameSingleton.EventManager.getVar("switch");
		
		// In this script, only "switch_on" writes "on" to the master, and it also writes "off" to
		// switches 1, 5 and 9. So on this path the three have all been given a value.
		if( switch_status != "on" ){
			onComplete();
			return ;
		}
		
		if( id == "0"){
			GameSingleton.EventManager.setVar("switch_1", "off");
			GameSingleton.EventManager.setVar("switch_5", "off");
			GameSingleton.EventManager.setVar("switch_9", "off");
			onComplete();
			return ;
		}
		
		// Any id is stored as "switch_" plus the id, but only 1, 5 and 9 are read back. For
		// example, 1 and 5 on with 9 still "off" ends at the check below.
		GameSingleton.EventManager.setVar("switch_" + id, "on");
		
		string switch_1 = GameSingleton.EventManager.getVar("switch_1");
		string switch_5 = GameSingleton.EventManager.getVar("switch_5");
		string switch_9 = GameSingleton.EventManager.getVar("switch_9");
		
		if( switch_1 == "off" || switch_5 == "off" || switch_9 == "off"){
			onComplete();
			return ;
		}
		
		
		GameObject stage_object_bridge = GameObject.Find("StageObjectBridge");
		
		// GameObject.Find returns only active objects. The bridge_finish guard keeps this lookup
		// to a single run.
		GameObject.Find("BridgeObstacle").SetActive(false); 
		
		clip.add(new EffectCamera(new Dictionary<string, object>(){
			{"action", "move"},
			{"time",2.0f},
			{"target_object",stage_object_bridge}
		}));
		
		
		clip.add(new EffectAudio(new Dictionary<string, object>(){
			{"action", "play"},
			{"delay",2.0f},
			{"volume", 1.0f},
			{"loop",true},
			{"clip","stone_drag2"}
		}));
		
		
		clip.add(new EffectCamera(new Dictionary<string, object>(){
			{"action", "move"},
			{"time",2.0f},
			{"target_object",stage_object_bridge}
		}));
		
		
		clip.add(new EffectAudio(new Dictionary<string, object>(){
			{"action", "play"},
			{"delay",2.0f},
			{"volume", 1.0f},
			{"loop",true},
			{"clip","stone_drag2"}
		}));
		
		clip.add(new EffectObject(new Dictionary<string, object>(){
			                                    	{"action","position"},
				                                    {"time",6.0f},
			                                    	{"delay",2.0f},
				                                    {"y",10},
				                                    {"target_object",stage_object_bridge}
		}));
		
		// Delay 8 is the bridge move's delay plus its time (2 + 6).
		clip.add(new EffectAudio(new Dictionary<string, object>(){
			{"action", "stop"},
			{"delay",8.0f}
		}));
		
		clip.add(new EffectCamera(new Dictionary<string, object>(){
			{"action", "move"},
			{"time",1.0f},
			{"delay",8.0f},
			{"target_object",GameObject.Find("Player")},
			{"oncomplete","finishScenario"},
			{"oncompleteparams",this},
			{"oncompletetarget",GameSingleton.SceneManager.gameObject}
		}));
		
		GameSingleton.EventManager.setVar("bridge_finish", "done");
		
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
