/*
 * Lowers StageMoveGround by 140 over 10 seconds with the player riding on it. This runs only when
 * the shared var rotate_ready is "OK", which RotatePillerStage8 sets once all three pillars read
 * 0; every other case goes straight to onComplete. During the move the player is parented to the
 * ground and given drag 10. onComplete parents the player to Stage and sets drag 30. If the
 * lowering took place, it also hides upper_floor and clears rotate_ready.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class PillerReadyStage8 : Scenario
{
	public PillerReadyStage8 ()
	{
	
	}
	
	
	public override void fire() {
		GameObject.Find("MainCamera").GetComponent<MainCamera>().followPlayer = true;
		
		EffectClip clip = new EffectClip();
		
		// Only "switch_on" reads rotate_ready. "switch_off" exits here, and any other action
		// leaves it empty, so the check below exits.
		string action = param["action"];
		string rotate_ready = string.Empty;
		if( action == "switch_on"){
			
			rotate_ready = GameSingleton.EventManager.getVar("rotate_ready");
		}else if( action == "switch_off"){
			onComplete();
			return ;
		}
		
		if( rotate_ready != "OK"){
			onComplete();
			return ;
		}
		
		GameObject.Find("Player").GetComponent<Rigidbody>().drag = 10.0f;
		GameObject stage_move_ground = GameObject.Find("StageMoveGround");
		
		// Parenting makes the player move with the ground.
		GameObject.Find("Player").transform.parent = stage_move_ground.transform;
		
		GameObject under_floor = GameSingleton.EventManager.getTargetGameObject("under_floor");
		under_floor.SetActive(true);
		
		
		clip.add(new EffectAudio(new Dictionary<string, object>(){
			{"action", "play"},
			{"delay",2.0f},
			{"volume", 1.0f},
			{"loop",true},
			{"clip","stone_drag2"}
		}));
		
		clip.add(new EffectObject(new Dictionary<string, object>(){
			{"action","position"},
			{"time",10.0f},
			{"delay",2.0f},
			{"y",-140},
			{"target_object",stage_move_ground}
		}));
		
		// Delay 12 is the move's delay plus its time (2 + 10). The don_1 one-shot below is queued
		// for the same moment.
		clip.add(new EffectAudio(new Dictionary<string, object>(){
			{"action", "stop"},
			{"delay",12.0f},
			{"oncomplete","finishScenario"},
			{"oncompleteparams",this},
			{"oncompletetarget",GameSingleton.SceneManager.gameObject}
		}));
		
		clip.add(new EffectAudio(new Dictionary<string, object>(){
			{"action", "play"},
			{"delay",12.0f},
			{"volume",1.0f},
			{"loop",false},
			{"clip","don_1"}
		}));
		
		GameSingleton.EffectManager.setEffectScreen(true);
		GameSingleton.EffectManager.play(clip);
		
	}
	
	
	public override void onComplete(){
		Debug.Log("oncomplete");
		
		GameObject.Find("Player").transform.parent = GameObject.Find("Stage").transform;
		
		string rotate_ready = GameSingleton.EventManager.getVar("rotate_ready");
		
		// fire activates under_floor only on the moving path. Clearing rotate_ready means the
		// pillars must be brought back to 0 before another descent.
		if( rotate_ready == "OK"){
			
			GameObject under_floor = GameSingleton.EventManager.getTargetGameObject("under_floor");
			
			if( under_floor.activeInHierarchy){
				GameObject upper_floor = GameSingleton.EventManager.getTargetGameObject("upper_floor");
				upper_floor.SetActive(false);
				
				GameSingleton.EventManager.setVar("rotate_ready","");
			}
		}
		
		GameObject.Find("Player").GetComponent<Rigidbody>().drag = 30.0f;
		
		GameObject.Find("MainCamera").GetComponent<MainCamera>().followPlayer = true;
		
		GameSingleton.StatusManager.isNowEffect = false;
		GameSingleton.EffectManager.setEffectScreen(false);
		base.onComplete();
	}
}
