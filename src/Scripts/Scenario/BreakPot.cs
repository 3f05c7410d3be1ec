/*
 * Scenario that breaks a pot: it hides the Pot child of gameObj, plays a sound and, if gameObj's
 * parent has an item child, restores that item's scale and turns on its collider and gravity. It
 * then completes at once, resetting ItemView, camera follow, the effect lock and the effect
 * screen.
 */
using UnityEngine;

public class BreakPot : Scenario{

	private GameObject item_obj;

	public BreakPot(){

	}

	public override void fire(){

		Debug.Log (gameObj.name);
		gameObj.transform.Find("Pot").gameObject.SetActive(false);
		GameSingleton.AudioManager.play ("break_pot", 0.5f, false);

		GameObject parent_object = gameObj.transform.parent.gameObject;
		
		if (parent_object.transform.Find("item")) {
			
			GameObject target_object = parent_object.transform.Find("item").gameObject;
			
			target_object.transform.localScale = new Vector3 (1, 1, 1);
			
			// 有効化
			target_object.GetComponent<BoxCollider>().enabled = true;
			target_object.GetComponent<Rigidbody>().useGravity = true;
			
		}

		onComplete();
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
