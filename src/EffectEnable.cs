/*
 * Scenario effect that, after a scheduled delay, turns on gravity and the box collider of a
 * target, or shows or hides it, then optionally finishes a Scenario.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class EffectEnable : Effect {
	private Dictionary<string,object> param = new Dictionary<string, object>(){
		{"action", "enable"},
		{"time", 1},
		{"delay", 0f},
		{"oncomplete", null}
	};

	public EffectEnable(Dictionary<string,object> param){
		Libs.mergeParam(this.param, param);
	}

	public override void fire(){
		GameSingleton.SceneManager.setTimeoutEffect(this, (float)param["delay"]);
	}
	
	public override void delayFire(){
		GameObject obj = (GameObject)param["target_object"];
		// An unrecognised action changes nothing but still reaches the oncomplete step.
		if((string)param["action"] == "gravity"){
			obj.GetComponent<BoxCollider>().enabled = true;
			obj.GetComponent<Rigidbody>().useGravity = true;
		}else if((string)param["action"] == "show"){
			obj.SetActive(true);
		}else if((string)param["action"] == "hide"){
			obj.SetActive(false);
		}

		if(param["oncomplete"] != null){
			GameSingleton.SceneManager.finishScenario((Scenario)param["oncompleteparams"]);
		}
	}

}
