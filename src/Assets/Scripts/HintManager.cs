/*
 * Returns the stage's hint strings in order. It reads them lazily from the info.hint list of the
 * stage JSON held by EventManager.
 */
using UnityEngine;
using System.Collections.Generic;
public class HintManager
{
	private List<object> listHint;

	public int current_hint_id;

	public HintManager() {
	}

	public void createHintData() {
	}

	public void initHintIndex() {
		current_hint_id = 0;
	}

	public string getHint() {

		if(listHint == null) {
			Dictionary<string,object> jsonData = GameSingleton.EventManager.getStageJson();
			Dictionary<string,object> info = (Dictionary<string,object>)jsonData["info"];
			listHint = (List<object>)info["hint"];
		}

		// This throws once current_hint_id passes the end of the list. haveNextHint reports that
		// case, but it needs the list loaded by an earlier getHint call.
		string hintMessage = (string)listHint[current_hint_id];
		
		current_hint_id ++;

		return hintMessage;
	}
	
	public bool haveNextHint() {
		if(listHint.Count > current_hint_id){
			return true;
		} else {
			return false;
		}
	}


}
