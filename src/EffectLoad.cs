/*
 * Switches to another scene after a scheduled delay by passing the scene name to
 * Application.LoadLevel.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectLoad : Effect {
	private Dictionary<string,object> param = new Dictionary<string, object>(){
		{"scene",string.Empty},
		{"delay", 0f},
		{"oncomplete", null}
	};

	public EffectLoad(Dictionary<string,object> param){
		Libs.mergeParam(this.param, param);
	}

	public override void fire(){
		GameSingleton.SceneManager.setTimeoutEffect(this, (float)param["delay"]);
	}
	
	public override void delayFire(){
		// scene defaults to an empty string, so callers must supply a scene name.
		string scene = (string)param["scene"];
		Application.LoadLevel(scene);
	}

}
