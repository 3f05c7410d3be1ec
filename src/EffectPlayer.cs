/*
 * Moves or turns the player with iTween when fire is called, first switching the main camera to
 * follow the player. "move" sends the player to a target's x and z, leaving its height alone;
 * "move_by" shifts it by x, y, z; any other action spins it to y 400.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class EffectPlayer : Effect {
	private Dictionary<string,object> param = new Dictionary<string, object>(){
		{"time", 1},
		{"delay", 0},
		{"x", 0.0f},
		{"y", 0.0f},
		{"z", 0.0f},
		{"player_object", GameObject.Find("Player")},
		{"target_object", null},
		{"easeType", iTween.EaseType.linear},
		{"oncomplete", null},
		{"oncompleteparams", null},
		{"oncompletetarget", null}
	};

	public EffectPlayer(Dictionary<string,object> param){
		Libs.mergeParam(this.param, param);
	}

	public override void fire()
	{
		string action = (string)param["action"];
		GameObject.Find("MainCamera").GetComponent<MainCamera>().followPlayer=true;
		GameObject player = (GameObject)param["player_object"];
		if(action == "move"){
			
			GameObject obj = (GameObject)param["target_object"];
			float x = obj.transform.position.x;
			float z = obj.transform.position.z;
			Hashtable ht1 = iTween.Hash("x", x, "z", z, "time", param["time"], "delay", param["delay"], "easetype", param["easeType"]);
			if(param["oncomplete"] != null){
				ht1.Add("oncomplete", (string)param["oncomplete"]);
				ht1.Add("oncompleteparams", (Scenario)param["oncompleteparams"]);
				ht1.Add("oncompletetarget", (GameObject)param["oncompletetarget"]);
			}
			iTween.MoveTo(player, ht1);
		}else if(action == "move_by"){
			// x, y, z are unboxed as float, so supplied values must be boxed floats; a boxed int
			// or double throws InvalidCastException.
			float x = (float)param["x"];
			float y = (float)param["y"];
			float z = (float)param["z"];
			Debug.Log(x);
			Debug.Log(y);
			Debug.Log(z);
			Hashtable ht1 = iTween.Hash("x", x, "y", y, "z", z, "time", param["time"], "delay", param["delay"], "easetype", param["easeType"]);
			if(param["oncomplete"] != null){
				ht1.Add("oncomplete", (string)param["oncomplete"]);
				ht1.Add("oncompleteparams", (Scenario)param["oncompleteparams"]);
				ht1.Add("oncompletetarget", (GameObject)param["oncompletetarget"]);
			}
			iTween.MoveBy(player, ht1);
		}else{
			iTween.RotateTo(player, iTween.Hash( "y", 400, "time", param["time"], "easetype", iTween.EaseType.easeInQuad ) );
		}
		
	}

}
