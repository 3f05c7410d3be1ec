/*
 * Represents a pickup that the Player collects by touching it. On the first Update, a hammer or
 * scop pickup the player already owns is hidden. On contact it sets the effect lock and runs a
 * GetItem scenario with item_prefab as item_name, then either hides itself or, if its parent
 * Ground has a release_item_event, lifts that ground and fires the event after a delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Item : MonoBehaviour {

	private bool done_trigger = false;


	// アイテム名
	public string item_id = "";

	public string item_prefab = "";


	private bool initial_check = true;


	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{

		// Runs in Update rather than Start, one time only, after which initial_check stays false.
		if (initial_check) {

			if (item_prefab == "hammer") {
				if (GameSingleton.ItemManager.haveItem ("hammer")) {
					gameObject.SetActive (false);
				}
			}else if(item_prefab == "scop"){
				if(GameSingleton.ItemManager.haveItem ("scop")){
					gameObject.SetActive (false);
				}
			
			}


			initial_check = false;
		}

	}

	void OnCollisionEnter(Collision collision){

		if(done_trigger == true){
			return;
		}

		if(collision.gameObject.name == "Player"){

			Debug.Log ("アイテム入手");
			done_trigger = true;

			GameObject item_object = gameObject;

			Scenario getItem = new GetItem();
			GameSingleton.StatusManager.isNowEffect = true;
			getItem.setParam(new Dictionary<string, string>{
				{"item_name", item_prefab},
			});
			getItem.fire();

			GameObject parent_object = gameObject.transform.parent.gameObject;
			Ground parent_ground = parent_object.GetComponent<Ground>();

			// 親がグラウンド
			if( parent_ground != null){

				if(parent_ground.release_item_event != string.Empty){
					
					// オブジェクトで行うパターン
					StartCoroutine ("delayFire", parent_ground.release_item_event);
					
					
					Vector3 item_get_position = parent_ground.transform.position;
					// The ground is raised 2.5 units at once, while the pickup stays active until
					// delayFire fires the event and hides it about two seconds later.
					item_get_position.y += 2.5f;
					parent_ground.transform.position = item_get_position;
					
					
				}else{
					item_object.SetActive(false);
				}
				
			}else{
				item_object.SetActive(false);
			}



			
		}

	}

	IEnumerator delayFire (string release_item_event)
	{
		yield return new WaitForSeconds(2.01f);
		GameSingleton.EventManager.fireEvent(release_item_event, gameObject);
		gameObject.SetActive(false);
		
	}




}
