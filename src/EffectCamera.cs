/*
 * Scenario effect that, after a delay, either moves the main camera to a fixed offset from a
 * target object with iTween or spins a named target about y. The "move" action also sets whether
 * the camera follows the player and forwards any oncomplete callback to the tween.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class EffectCamera : Effect {
	private Dictionary<string,object> param = new Dictionary<string, object>(){
		{"time", 1},
		{"delay", 0},
		{"easeType", iTween.EaseType.linear},
		{"oncomplete", null},
		{"oncompleteparams", null},
		{"oncompletetarget", null}
	};

	public EffectCamera(Dictionary<string,object> param){
		Libs.mergeParam(this.param, param);
	}

	public override void fire(){
		// The delay default is an int 0, so it goes through a string and float.Parse to accept int
		// or float values alike; a direct float cast would throw on a boxed int.
		string delaySt = string.Empty + param["delay"];
		float delayNum = float.Parse(delaySt);
		GameSingleton.SceneManager.setTimeoutEffect(this, delayNum);
	}
	
	public override void delayFire(){
		string action = (string)param["action"];
		bool follow = false;
		if(param.ContainsKey("follow_player") && param["follow_player"]=="true"){
			follow = true;
		}
		if(action == "move"){
			GameObject.Find("MainCamera").GetComponent<MainCamera>().followPlayer=follow;
			GameObject obj = (GameObject)param["target_object"];
			if(obj.name == "Player"){
				obj = GameObject.Find("Player");
			}
			float x = obj.transform.position.x;
			float y = obj.transform.position.y;
			float z = obj.transform.position.z;
			
			GameObject cam = GameObject.Find("MainCamera");
			// The camera ends at the target plus (100, 75, -115); a target at (10, 0, 20) sends it
			// to (110, 75, -95).
			Hashtable ht1 = iTween.Hash("x", (100.0f+x), "y", (75+y), "z", (-115+z), "time", param["time"], "easetype", param["easeType"]);
			if(param["oncomplete"] != null){
				ht1.Add("oncomplete", (string)param["oncomplete"]);
				ht1.Add("oncompleteparams", (Scenario)param["oncompleteparams"]);
				ht1.Add("oncompletetarget", (GameObject)param["oncompletetarget"]);
			}
			iTween.MoveTo(cam, ht1);
		}else{
			// In this branch target_object is a name string, resolved by EventManager, not a
			// GameObject as in the move branch.
			string ob = (string)param["target_object"];
			GameObject obj = GameSingleton.EventManager.getTargetGameObject( ob );
			iTween.RotateTo(obj, iTween.Hash( "y", 400, "time", param["time"], "easetype", iTween.EaseType.easeInQuad ) );
		}
		
	}

}
