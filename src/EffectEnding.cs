/*
 * Drives the ending overlay. "show" and "hide" tween a value between 0 and 1 on the SceneManager's
 * object, which gets each step through an UpdateHandlerEnding message. "image" waits out the delay
 * through setTimeoutEffect and then swaps the EndingImage sprite. For show and hide the delay goes
 * to iTween itself, and any oncomplete callback rides on the tween hash.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using LitJson;
using System.Collections.Generic;

public class EffectEnding : Effect {
	private Dictionary<string,object> param = new Dictionary<string, object>(){
		{"time", 1},
		{"delay", 0f},
		{"action", "show"},
		{"type", "white"},
		{"easeType", iTween.EaseType.linear},
		{"oncomplete", null},
		{"oncompleteparams", null},
		{"oncompletetarget", null}
	};

	public EffectEnding(Dictionary<string,object> param){
		Libs.mergeParam(this.param, param);
	}

	public override void fire(){
		string action = (string)param["action"];
		if(action == "show"){
			Hashtable ht1 = iTween.Hash("from", 0.0f, "to", 1.0f, "time", param["time"], "delay", param["delay"], "easetype", param["easeType"], "onupdate", "UpdateHandlerEnding");
			if(param["oncomplete"] != null){
				ht1.Add("oncomplete", (string)param["oncomplete"]);
				ht1.Add("oncompleteparams", (Scenario)param["oncompleteparams"]);
				ht1.Add("oncompletetarget", (GameObject)param["oncompletetarget"]);
			}
			iTween.ValueTo(GameSingleton.SceneManager.gameObject, ht1);
		}else if(action == "hide"){
			Hashtable ht1 = iTween.Hash("from", 1, "to", 0.0f, "time", param["time"], "delay", param["delay"], "easetype", param["easeType"], "onupdate", "UpdateHandlerEnding");
			if(param["oncomplete"] != null){
				ht1.Add("oncomplete", (string)param["oncomplete"]);
				ht1.Add("oncompleteparams", (Scenario)param["oncompleteparams"]);
				ht1.Add("oncompletetarget", (GameObject)param["oncompletetarget"]);
			}
			iTween.ValueTo(GameSingleton.SceneManager.gameObject, ht1);
		}else if(action == "image"){
			// Only the image action reaches delayFire; show and hide never schedule it.
			GameSingleton.SceneManager.setTimeoutEffect(this, (float)param["delay"]);
		}
	}

	public override void delayFire()
	{
		// type defaults to "white", so endingCanvas is set even when the caller gives no type.
		if(param.ContainsKey("type")){
			GameSingleton.SceneManager.endingCanvas = (string)param["type"];
		}
		Debug.Log ("ファイル変更");
		GameObject obj = GameObject.Find("EndingImage");
		// file has no default and names a Sprite under a Resources folder; Resources.Load returns
		// null if none matches.
		Sprite sprite = Resources.Load<Sprite>((string)param["file"]);
		obj.GetComponent<Image>().sprite = sprite;
		obj.GetComponent<Image>().color = new Color(255,255,255,1);
	}

}
