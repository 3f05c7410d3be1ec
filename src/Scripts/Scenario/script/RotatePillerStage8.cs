/*
 * Turns the pillar chosen by "piller_id" a further 90 degrees and frames the turn with camera
 * moves and a stone sound. The angle is kept in the shared var "rotate_" plus the id. After
 * storing the angle, it sets rotate_ready to "OK" when rotate_1, rotate_2 and rotate_3 all read
 * "0", and clears it otherwise. PillerReadyStage8 reads that var.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class RotatePillerStage8 : Scenario
{
	public RotatePillerStage8 ()
	{
	
	}
	
	
	public override void fire() {
		EffectClip clip = new EffectClip();
		
		GameObject target_object = GameSingleton.EventManager.getTargetGameObject(param["target_object"]);
		string piller_id = param["piller_id"];
		
		float this_y = 0.0f;
		
		// An empty var starts at 90 and is stepped at once, so an untouched pillar goes to 180,
		// then 270, then 0 on its third run. A stored "270" wraps to 0.
		if( GameSingleton.EventManager.getVar("rotate_" + piller_id) == string.Empty){
			this_y = 90.0f;
		}else{
			this_y = float.Parse(GameSingleton.EventManager.getVar("rotate_" + piller_id));
		}
		
		if( this_y < 270.0f){
			this_y += 90.0f;
		}else{
			this_y = 0.0f;
		}
		// A float 0 is written as "0", which is the text the check below compares against.
		GameSingleton.EventManager.setVar("rotate_" + piller_id, "" + this_y);
		
		string rotate_1 = GameSingleton.EventManager.getVar("rotate_1");
		string rotate_2 = GameSingleton.EventManager.getVar("rotate_2");
		string rotate_3 = GameSingleton.EventManager.getVar("rotate_3");
		
		// A pillar that has never been turned reads empty, not "0". So each of the three must be
		// turned at least once before rotate_ready can become "OK".
		if( rotate_1 == "0" && rotate_2 == "0" && rotate_3 == "0"){
			Debug.Log ("OK ! ");
			GameSingleton.EventManager.setVar("rotate_ready", "OK");
		}else{
			GameSingleton.EventManager.setVar("rotate_ready", "");
		}
		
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
		
		clip.add(new EffectObject(new Dictionary<string, object>(){
			{"action","rotate"},
			{"time",2.0f},
			{"delay",2.0f},
			{"y",this_y},
			{"target_object",target_object}
		}));
		
		clip.add(new EffectAudio(new Dictionary<string, object>(){
			{"action", "stop"},
			{"delay",4.0f}
		}));
		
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
