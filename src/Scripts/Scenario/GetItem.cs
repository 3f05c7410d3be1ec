/*
 * Scenario that shows a newly acquired item. fire records the item with ItemManager, instantiates
 * the Prefab/item/<name>_get prefab under ItemView on layer 5, plays a sound, and plays a clip
 * that moves ItemView to y 4 over two seconds while the character plays its Skill animation. The
 * move's oncomplete calls finishScenario on the SceneManager object with this scenario, and
 * onComplete resets ItemView, destroys the shown instance and releases the effect lock and screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetItem : Scenario{

	private GameObject item_obj;

	public GetItem(){

	}

	public override void fire(){

		EffectClip clip = new EffectClip();

		GameObject rabbit = GameObject.Find("Stage/Player/Girl/FoxyGirl_Static");
	

		string item_name = param["item_name"];
		
		GameSingleton.ItemManager.capture(item_name);

		GameObject item_obj = (GameObject)Resources.Load("Prefab/item/"+item_name+"_get");
		GameObject instance;
		GameObject item_view = GameObject.Find("ItemView");

		if (item_name == "mine") {
			StageInfo now_stage = GameSingleton.SaveManager.getStageInfo(GameManager.load_stage);
			if (now_stage.isMine) {
				Debug.Log ("取得済み");
			}
		}

		instance = (GameObject)Object.Instantiate(item_obj, new Vector3(0, 30.0f, 0.0f), Quaternion.identity);

		instance.layer = 5;

		instance.transform.parent = item_view.transform;
		// Storing the instance in the field lets onComplete destroy it.
		this.item_obj = instance;

		GameSingleton.AudioManager.play ("get_item_01", 0.5f, false);

		clip.add(new EffectObject( new Dictionary<string, object>(){
			{"action", "position"},
			{"time", 2.0f},
			{"delay", 0.0f},
			{"y", 4.0f},
			{"target_object", item_view},
			{"oncomplete", "finishScenario"},
			{"oncompleteparams", this},
			{"oncompletetarget", GameSingleton.SceneManager.gameObject},

		}));


		clip.add(new EffectAnim( new Dictionary<string, object>(){
			{"action", "play"},
			{"delay", 0.0f},
			{"anim", "Skill"},
			{"target_object", rabbit},
		}));

		GameSingleton.EffectManager.setEffectScreen(true);

		GameSingleton.EffectManager.play(clip);

	}

	public override void onComplete(){

		GameObject.Find("ItemView").transform.localPosition = Vector3.zero;
		Object.Destroy(item_obj);
		GameObject.Find("MainCamera").GetComponent<MainCamera>().followPlayer = true;
		
		GameSingleton.StatusManager.isNowEffect = false;
		
		GameSingleton.EffectManager.setEffectScreen(false);

		base.onComplete();
	}
}
