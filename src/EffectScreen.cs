/*
 * On "show", flags StatusManager as in an effect, stops the camera following the player and tweens
 * the main camera over a target at x+100, z-115, keeping its height. Other actions spin a target,
 * looked up by name through EventManager, to y 400. Runs in fire with iTween's own delay, not
 * setTimeoutEffect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class EffectScreen : Effect {
	private Dictionary<string,object> param = new Dictionary<string, object>(){
		{"time", 1},
		{"delay", 0},
		{"easeType", iTween.EaseType.linear},
		{"oncomplete", null},
		{"oncompleteparams", null},
		{"oncompletetarget", null}
	};

	public EffectScreen(Dictionary<string,object> param){
		Libs.mergeParam(this.param, param);
	}

	public override void fire()
	{
		string action = (string)param["action"];
		if(action == "show"){
			GameSingleton.StatusManager.isNowEffect=true;
			GameObject.Find("MainCamera").GetComponent<MainCamera>().followPlayer=false;
			GameObject obj = (GameObject)param["target_object"];
			float x = obj.transform.position.x;
			float z = obj.transform.position.z;
			
			GameObject cam = GameObject.Find("MainCamera");
			// A target at x 10, z 20 sends the camera to x 110, z -95.
			Hashtable ht1 = iTween.Hash("x", (100.0f+x), "z", (-115+z), "time", param["time"], "delay", param["delay"], "easetype", param["easeType"]);
			if(param["oncomplete"] != null){
				ht1.Add("oncomplete", (string)param["oncomplete"]);
				ht1.Add("oncompleteparams", (Scenario)param["oncompleteparams"]);
				ht1.Add("oncompletetarget", (GameObject)param["oncompletetarget"]);
			}
			iTween.MoveTo(cam, ht1);
		}else{
			string ob = (string)param["target_object"];
			GameObject obj = GameSingleton.EventManager.getTargetGameObject( ob );
			iTween.RotateTo(obj, iTween.Hash( "y", 400, "time", param["time"], "easetype", iTween.EaseType.easeInQuad ) );
		}
		
	}

}
