/*
 * Scenario effect that, after a delay scheduled through the scene manager, starts or stops sound
 * through the AudioManager and then optionally finishes a Scenario.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class EffectAudio : Effect {
	private Dictionary<string,object> param = new Dictionary<string, object>(){
		{"action", "play"},
		{"time", 1},
		{"delay", 0f},
		{"clip", string.Empty},
		{"volume", 0.5f},
		{"loop", false},
		{"easeType", iTween.EaseType.linear},
		{"oncomplete", null},
		{"oncompleteparams", null},
		{"oncompletetarget", null}
	};

	public EffectAudio(Dictionary<string,object> param){
		Libs.mergeParam(this.param, param);
	}

	public override void fire(){
		GameSingleton.SceneManager.setTimeoutEffect(this, (float)param["delay"]);
	}
	
	public override void delayFire(){
		// Any action other than "play" stops audio; play passes clip, volume (a float, default
		// 0.5) and loop.
		if((string)param["action"] == "play"){
			GameSingleton.AudioManager.play((string)param["clip"], (float)param["volume"], (bool)param["loop"]);
		}else{
			GameSingleton.AudioManager.stop();
		}

		// oncomplete only acts as a flag here; the Scenario to finish comes from oncompleteparams.
		if(param["oncomplete"] != null){
			GameSingleton.SceneManager.finishScenario((Scenario)param["oncompleteparams"]);
		}
	}

}
