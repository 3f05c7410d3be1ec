/*
 * Turns a target object to the y angle given by parameter "y", with the camera moved to it and
 * back and a looping stone sound in between. It also counts each run in the shared var
 * count_statue, which is not read in this script. The final camera move hands the scenario to the
 * scene manager's finishScenario.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class RotateStatueStage6 : Scenario
{
	public RotateStatueStage6 ()
	{
	
	}
	
	
	public override void fire() {
		EffectClip clip = new EffectClip();
		
		GameObject target_object = GameSingleton.EventManager.getTargetGameObject(param["target_object"]);
		
		// The parameter is passed through as given. Unlike the pillar and bridge scripts, it is
		// not added to a stored angle.
		float this_y = float.Parse(param["y"]);
		
		int count_statue = 0;
		
		// An empty count starts at 0, so the first run stores "1" and each later run adds one.
		// int.Parse needs the stored text to be an integer.
		string count_statue_str = GameSingleton.EventManager.getVar("count_statue");
		
		if (count_statue_str != string.Empty) {
			count_statue = int.Parse(count_statue_str);
		}
		
		count_statue++;
		
		GameSingleton.EventManager.setVar("count_statue", "" + count_statue);
		
		clip.add(new EffectCamera(new Dictionary<string, object>(){
			{"action", "move"},
			{"time",2.0f},
			{"target_object",target_object}
		}));
		
		
		clip.add(new EffectAudio(new Dictionary<string, object>(){
			{"action", "play"},
			{"delay",2.0f},
			{"volume", 1.0f},
			{"loop",true},
			{"clip","stone_drag2"}
		}));
		
		clip.add(new EffectObject(new Dictionary<string, object>(){
			{"action","rotate"},
			{"time",2.0f},
			{"delay",2.0f},
			{"y",this_y},
			{"target_object",target_object}
		}));
		
		// Delay 4 is the turn's delay plus its time (2 + 2).
		clip.add(new EffectAudio(new Dictionary<string, object>(){
			{"action", "stop"},
			{"delay",4.0f}
		}));
		
		clip.add(new EffectCamera(new Dictionary<string, object>(){
			{"action", "move"},
			{"time",1.0f},
			{"delay",4.0f},
			{"target_object",GameObject.Find("Player")},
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
