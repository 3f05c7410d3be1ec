/*
 * Runs a four-flower puzzle kept in the shared vars done_flower_1 to done_flower_4 and
 * clear_area_1. Ids "1" to "4" mark that flower as done; the first time a flower is marked, it is
 * activated and raised to y 10 with a flower sound, and the sound hands the scenario to the scene
 * manager when it completes. Id "5" checks the pattern. Flowers 1 and 2 done, with 3 and 4 at
 * "false", fires the clear_area_1 event; any other pattern resets all four flowers. Id "0" ends at
 * once, and so does every id after the area is cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class PopGroundFlower : Scenario
{
	public PopGroundFlower ()
	{
	
	}
	
	
	public override void fire() {
		EffectClip clip = new EffectClip();
		
		string id = param["id"];
		
		if( id == "0"){
			onComplete();
			return ;
		}
		
		string clear_area_1 = GameSingleton.EventManager.getVar("clear_area_1");
		
		if( clear_area_1 == "true"){
			onComplete();
			return ;
		}
		
		// The flags are read before the switch writes them, so each case tests the value from
		// before this run.
		string done_flower_1 = GameSingleton.EventManager.getVar("done_flower_1");
		string done_flower_2 = GameSingleton.EventManager.getVar("done_flower_2");
		string done_flower_3 = GameSingleton.EventManager.getVar("done_flower_3");
		string done_flower_4 = GameSingleton.EventManager.getVar("done_flower_4");
		
		switch(id){
		case "1":
			// The flag is set even if it was already "true". A flower that is already up exits
			// without replaying its effect.
			GameSingleton.EventManager.setVar("done_flower_1","true");
			if( done_flower_1 =="true"){
				onComplete();
				return ;
			}
			break;
		case "2":
			GameSingleton.EventManager.setVar("done_flower_2","true");
			if( done_flower_2 =="true"){
				onComplete();
				return ;
			}
			break;
		case "3":
			GameSingleton.EventManager.setVar("done_flower_3","true");
			if( done_flower_3 =="true"){
				onComplete();
				return ;
			}
			break;
		case "4":
			GameSingleton.EventManager.setVar("done_flower_4","true");
			if( done_flower_4 =="true"){
				onComplete();
				return ;
			}
			break;
		case "5":
			// Flowers 3 and 4 must hold the exact text "false", and only the reset below writes
			// it, so an empty var fails this check. The success path returns without calling
			// onComplete.
			if( done_flower_1 =="true" && done_flower_2 =="true" && done_flower_3 =="false" && done_flower_4 =="false"){
				GameSingleton.EventManager.fireEvent("clear_area_1", gameObj);
				GameSingleton.EventManager.setVar("clear_area_1","true");
				return ;
			}
			
			// The reset writes "false" rather than empty, which is what lets the pattern check
			// match flowers 3 and 4 on a later run.
			GameSingleton.EventManager.setVar("done_flower_1","false");
			GameSingleton.EventManager.setVar("done_flower_2","false");
			GameSingleton.EventManager.setVar("done_flower_3","false");
			GameSingleton.EventManager.setVar("done_flower_4","false");
			
			GameObject flower_1 = GameSingleton.EventManager.getTargetGameObject("flower_1");
			GameObject flower_2 = GameSingleton.EventManager.getTargetGameObject("flower_2");
			GameObject flower_3 = GameSingleton.EventManager.getTargetGameObject("flower_3");
			GameObject flower_4 = GameSingleton.EventManager.getTargetGameObject("flower_4");
			Vector3 first_config_position_1 = flower_1.transform.position;
			Vector3 first_config_position_2 = flower_2.transform.position;
			Vector3 first_config_position_3 = flower_3.transform.position;
			Vector3 first_config_position_4 = flower_4.transform.position;
			
			// Each flower keeps its x and z but goes back to y -10 and is hidden. With its flag
			// cleared, a later id "1" to "4" raises it again from there.
			first_config_position_1.y = -10.0f;
			first_config_position_2.y = -10.0f;
			first_config_position_3.y = -10.0f;
			first_config_position_4.y = -10.0f;
			
			flower_1.transform.position = first_config_position_1;
			flower_2.transform.position = first_config_position_2;
			flower_3.transform.position = first_config_position_3;
			flower_4.transform.position = first_config_position_4;
			flower_1.SetActive(false);
			flower_2.SetActive(false);
			flower_3.SetActive(false);
			flower_4.SetActive(false);
			
			GameSingleton.AudioManager.play("flower", 0.5f, false);
			
			onComplete();
			
			return ;
		}
		
		// Ids outside "0" to "5" also reach this line and look up "flower_" plus that id.
		GameObject flower = GameSingleton.EventManager.getTargetGameObject("flower_" + id);
		flower.SetActive(true);
		
		
		clip.add(new EffectObject(new Dictionary<string, object>(){
			                                    	{"action","position"},
			                                    	{"delay",0.0f},
				                                    {"time",2.0f},
				                                    {"y",10.0f},
				                                    {"target_object",flower}
		}));
		
		clip.add( new EffectAudio(new Dictionary<string, object>(){
			                                    	{"action","play"},
			                                    	{"delay",1.0f},
				                                    {"volume",1.0f},
				                                    {"clip","flower"},
				                                    {"oncomplete","finishScenario"},
				                                    {"oncompleteparams",this},
				                                    {"oncompletetarget",GameSingleton.SceneManager.gameObject}
		}));
		
		GameSingleton.EffectManager.setEffectScreen(true);
		GameSingleton.EffectManager.play(clip);
		
	}
	
	
	public override void onComplete(){
		Debug.Log("oncomplete");
		
		GameObject.Find("MainCamera").GetComponent<MainCamera>().followPlayer = true;
		
		GameSingleton.StatusManager.isNowEffect = false;
		GameSingleton.EffectManager.setEffectScreen(false);
		base.onComplete();
	}
}
