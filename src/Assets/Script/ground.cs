/*
 * Sets up a ground block and handles clicks on it. In Start, ground_type attaches a Button under
 * the bottom child, or a HoverEvent or TriggerEvent above the block, passing it fire_event or its
 * _enter and _exit forms. clickSurface plays animation and sound, then checks an event variable,
 * the selected item and the once status before triggering click_event through an EventClick.
 */
using UnityEngine;
using LitJson;

public class Ground : MonoBehaviour
{


	/// <summary>
	/// Set only in Start for the hover_event type; clickSurface reads it to block clicks after the
	/// hover has fired, so it must exist for that type.
	/// </summary>
	private GameObject hover_object;

	public string ground_type = "";
	public string fire_event = "";
	public string click_event = "";
	public string event_item = "";
	public string click_sound = "";
	public string release_item_event = "";
	// どんなイベント
	public string event_type = "";
	// ステータス
	public string status = "";
	// キーを持たせる
	public string event_var_key = "";
	/// <summary>
	/// When event_var_key is set, a click triggers only if the event variable under that key equals
	/// this value exactly.
	/// </summary>
	public string event_var_value = "";

	void Awake ()
	{		
		if (gameObject.GetComponent<EventTarget>() != null) {
			// The tag goes on the parent object, so this block needs a parent whenever an
			// EventTarget component is present.
			gameObject.transform.parent.tag = "EventTarget";
		}
		
	}



	// Use this for initialization
	void Start ()
	{
		if (ground_type == "button") {
			// ボタン追加
			GameObject parent_object = gameObject.transform.Find ("bottom").gameObject;
			GameObject obj = (GameObject) Resources.Load ("Prefab/object/Button");

			GameObject instance;
			instance = (GameObject)Instantiate (obj, new Vector3 (0.0f, 0f, 0f), Quaternion.identity);


			instance.name = "button";
			instance.transform.parent = parent_object.transform;
			instance.transform.localPosition = new Vector3 (0.0f, 0f, -0.2f);

			Button button = parent_object.GetComponentInChildren<Button> ();
			button.fire_event = fire_event;


		} else if (ground_type == "hover_event") {
			GameObject parent = gameObject;

			GameObject new_obj = (GameObject)Resources.Load ("Prefab/object/HoverEvent");
		
			GameObject instance;
			instance = (GameObject)Instantiate (new_obj, new Vector3 (0.0f, 0f, 0f), Quaternion.identity);
			
			instance.name = "hover_event";
			instance.transform.parent = parent.transform;
			instance.transform.localPosition = new Vector3 (0f, 3.21f, 0f);

			hover_object = instance;

			HoverEvent hover_event = parent.GetComponentInChildren<HoverEvent> ();
			// With fire_event "door", the hover fires "door_enter" on entry and "door_exit" on
			// exit.
			hover_event.fire_event_enter = fire_event + "_enter";
			hover_event.fire_event_exit = fire_event + "_exit";
		
		} else if (ground_type == "trigger_event") {
			GameObject parent = gameObject;
			
			GameObject new_obj = (GameObject)Resources.Load ("Prefab/object/TriggerEvent");
			
			GameObject instance;
			instance = (GameObject)Instantiate (new_obj, new Vector3 (0.0f, 0f, 0f), Quaternion.identity);
			
			instance.name = "trigger_event";
			instance.transform.parent = parent.transform;
			instance.transform.localPosition = new Vector3 (0f, 3.21f, 0f);
			
						
			TriggerEvent trigger_event = parent.GetComponentInChildren<TriggerEvent> ();
			trigger_event.fire_event_enter = fire_event + "_enter";
			trigger_event.fire_event_exit = fire_event + "_exit";
			
		}
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public void clickSurface ()
	{

		if (GameSingleton.StatusManager.isNowEffect) {
			return;
		}

		// ほわりクリックして消えたやつは再びクリックできないように
		if (ground_type == "hover_event" && hover_object.GetComponent<HoverEvent> ().done_trigger) {
			return;
		}

		Animation anim = gameObject.GetComponent<Animation> ();

		if (anim != null) {
			if (anim.GetClip ("PopGround") != null) {
			
				// The putting1 sound skips the pop animation but still plays its sound below.
				if (click_sound != "putting1") {
					anim.Play ("PopGround");
				}
			}
		}

		// クリック音
		if (click_sound == string.Empty) {
			// With no click_sound set, the default sound depends on whether the scop item is
			// selected.
			if(GameSingleton.ItemManager.isSelect("scop")){
				GameSingleton.AudioManager.play ("scop", 0.5f, false);
			}else{
				GameSingleton.AudioManager.play ("pop_ground", 0.5f, false);
			}
		} else if(click_sound != "none"){
			// Reached only for names other than none, which silences the click.
			GameSingleton.AudioManager.play (click_sound, 0.5f, false);
		}



		// 前条件
		if (event_var_key != string.Empty) {
			// Sound and animation have already played here, so a failed precondition still gives
			// click feedback.
			string now_var = GameSingleton.EventManager.getVar (event_var_key);
			if (event_var_value != now_var) {
				return;
			}
		}


		// イベントトリガー実行
		if (click_event != string.Empty) { 

			// 持ち物チェック
			if (event_item != string.Empty && !GameSingleton.ItemManager.isSelect (event_item)) {
			
				return;
			}
		

			// 一回きりのイベント
			if (status != "done") {

				if (event_type == "once") {
					status = "done";
				}
	

				EventClick ev = new EventClick ();
				ev.setGameObject (gameObject);
				ev.trigger (click_event);

			} 


		}
	}



}
