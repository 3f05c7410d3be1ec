/*
 * Scenario effect that, after a scheduled delay, shows or hides the NendAdBanner on a target
 * object, then optionally finishes the Scenario given in oncompleteparams.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using NendUnityPlugin.AD;

public class EffectNend : Effect {
	private Dictionary<string,object> param = new Dictionary<string, object>(){
		{"action", "enable"},
		{"time", 1},
		{"delay", 0f},
		{"oncomplete", null}
	};

	public EffectNend(Dictionary<string,object> param){
		Libs.mergeParam(this.param, param);
	}

	public override void fire(){
		GameSingleton.SceneManager.setTimeoutEffect(this, (float)param["delay"]);
	}
	
	public override void delayFire(){
		GameObject obj = (GameObject)param["target_object"];
		// Actions other than show and hide leave the banner as is; the default "enable" is one of
		// them.
		if((string)param["action"] == "show"){
			obj.GetComponent<NendAdBanner>().Show();
		}else if((string)param["action"] == "hide"){
			obj.GetComponent<NendAdBanner>().Hide();
		}

		if(param["oncomplete"] != null){
			GameSingleton.SceneManager.finishScenario((Scenario)param["oncompleteparams"]);
		}
	}

}
