/*
 * Scenario run when a stage is cleared: it records a stage id to open on load, shows the effect
 * screen, plays a clip with no effects added, stops the background music, plays the clear sound
 * and shows the clear dialog.
 */
using UnityEngine;

public class ClearStage : Scenario{

	private GameObject item_obj;

	public ClearStage(){

	}

	public override void fire(){
		
		EffectClip clip = new EffectClip();

		// Both keys are read from param; an empty open_stage_id leaves force_clear_stage_id
		// unchanged.
		string clear_stage_name = param["clear_stage_name"];
		string open_stage_id = param["open_stage_id"];

		// ロード時に強制でOPENされてほしいIDがあったら
		if (open_stage_id != string.Empty) {
			GameManager.force_clear_stage_id = open_stage_id;
		}


		GameSingleton.EffectManager.setEffectScreen(true);

		GameSingleton.EffectManager.play(clip);

		// 背景音消す
		GameObject.Find("BgmManager").GetComponent<BgmManager>().stop();

		// 環境音鳴らす
		GameSingleton.AudioManager.play("clear_stage", 0.5f, false);

		// クリアギャランティの表示
		GameSingleton.SceneManager.showClearDialog();

	}

	public override void onComplete(){

		Object.Destroy(item_obj);
		GameObject.Find("MainCamera").GetComponent<MainCamera>().followPlayer = true;

		base.onComplete();
	}
}
