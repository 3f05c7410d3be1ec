/*
 * Tweens a target object with iTween as soon as fire is called, with no setTimeoutEffect step.
 * "position" moves it and "rotate" turns it to the given angles. Delay, time and easing go to
 * iTween directly, and any oncomplete callback is added to the tween hash so iTween calls it on
 * oncompletetarget.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class EffectObject : Effect {
	private Dictionary<string,object> param = new Dictionary<string, object>(){
		{"time", 1},
		{"delay", 0},
		{"x", 0},
		{"y", 0},
		{"z", 0},
		{"local", "true"},
		{"easeType", iTween.EaseType.linear},
		{"oncomplete", null},
		{"oncompleteparams", null},
		{"oncompletetarget", null}
	};

	public EffectObject(Dictionary<string,object> param){
		Libs.mergeParam(this.param, param);
	}

	public override void fire()
	{
		// action has no default, so callers must set it; any other value does nothing.
		string action = (string)param["action"];
		GameObject obj = (GameObject)param["target_object"];
		if(action == "position"){
			Hashtable ht1 = iTween.Hash("x", param["x"], "y", param["y"], "z", param["z"], "time", param["time"], "delay", param["delay"], "easetype", param["easeType"], "islocal", true);
			if(param["oncomplete"] != null){
				ht1.Add("oncomplete", (string)param["oncomplete"]);
				ht1.Add("oncompleteparams", (Scenario)param["oncompleteparams"]);
				ht1.Add("oncompletetarget", (GameObject)param["oncompletetarget"]);
			}
			// local defaults to the string "true"; then x, y, z are an offset applied by MoveBy,
			// otherwise MoveTo treats them as a destination.
			if(param["local"]=="true"){
				iTween.MoveBy(obj, ht1);
			}else{
				iTween.MoveTo(obj, ht1);
			}
		}else if(action == "rotate"){
			Hashtable ht1 = iTween.Hash("x", param["x"], "y", param["y"], "z", param["z"], "time", param["time"], "delay", param["delay"], "easetype", param["easeType"], "islocal", true);
			if(param["oncomplete"] != null){
				ht1.Add("oncomplete", (string)param["oncomplete"]);
				ht1.Add("oncompleteparams", (Scenario)param["oncompleteparams"]);
				ht1.Add("oncompletetarget", (GameObject)param["oncompletetarget"]);
			}
			iTween.RotateTo(obj, ht1);
		}
		
	}

}
