/*
 * Scenario effect that plays a named clip on a target's Animation component. fire logs the action
 * and schedules the effect through SceneManager.setTimeoutEffect with its delay; delayFire plays
 * the clip and, if oncomplete is set, finishes the Scenario held in oncompleteparams.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class EffectAnim : Effect {
	private Dictionary<string,object> param = new Dictionary<string, object>(){
		{"action", "play"},
		{"time", 1},
		{"delay", 0f},
		{"clip", string.Empty},
		{"volume", 0.5},
		{"loop", false},
		{"easeType", iTween.EaseType.linear},
		{"oncomplete", null},
		{"oncompleteparams", null},
		{"oncompletetarget", null}
	};

	public EffectAnim(Dictionary<string,object> param){
		Libs.mergeParam(this.param, param);
	}

	public override void fire(){
		string action = (string)param["action"];
		Debug.Log(action);

		GameSingleton.SceneManager.setTimeoutEffect(this, (float)param["delay"]);
	}
	
	public override void delayFire(){
		if((string)param["action"] == "play"){
			// target_object and anim have no defaults, so the caller's parameters must supply them
			// or the lookup throws.
			GameObject obj = (GameObject)param["target_object"];
			obj.GetComponent<Animation>().Play((string)param["anim"]);
		}

		if(param["oncomplete"] != null){
			GameSingleton.SceneManager.finishScenario((Scenario)param["oncompleteparams"]);
		}
	}

}
