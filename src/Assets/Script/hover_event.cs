/*
 * Handles a hover pad that sinks its parent ground when the Player enters. On entry it stops the
 * character animation, lowers the parent by 2 units, raises the player's drag to 30, widens its
 * trigger to 15 on x and z, plays a sound and fires the enter event. On exit it raises the ground
 * back, sets drag to 10, shrinks the trigger to 1, fires the exit event and plays a sound, with
 * done_trigger pairing one exit with each handled entry.
 */
using UnityEngine;
using LitJson;


public class HoverEvent : MonoBehaviour {


	/// <summary>
	/// Ground.clickSurface reads this flag to reject clicks while the hover is active.
	/// </summary>
	public bool done_trigger = false;

	public string fire_event_enter = "";
	public string fire_event_exit = "";

	public string enter_sound = "putting1";
	public string exit_sound = "putting1";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider collision){

		Debug.Log ("Hover Enter");

		if(done_trigger == true){
			return;
		}

		if(collision.gameObject.name == "Player"){


			// ホバー発火したらウサギを固定
			GameObject rabbit = GameObject.Find("Stage/Player/Girl/FoxyGirl_Static");
			Animation anim_attack = rabbit.GetComponent<Animation>();
			anim_attack.Stop();

			Debug.Log (fire_event_enter);
			done_trigger = true;

			// 沈める
			GameObject ground = gameObject.transform.parent.gameObject;
			Vector3 ground_position = ground.transform.position;
			ground_position.y -= 2.0f;
			ground.transform.position = ground_position;


			GameObject player = GameObject.Find ("Player");
			player.GetComponent<Rigidbody> ().drag = 30.0f;
			Vector3 collider_size = gameObject.GetComponent<BoxCollider> ().size;
	
			// Widening the trigger on x and z means the player must move farther away before
			// OnTriggerExit runs.
			collider_size.x = 15.0f;
			collider_size.z = 15.0f;
			gameObject.GetComponent<BoxCollider>().size = collider_size;
			
			if(enter_sound != string.Empty){
				GameSingleton.AudioManager.play (enter_sound, 0.5f, false);
				
			}

			GameSingleton.EventManager.fireEvent(fire_event_enter, gameObject);
		}
	}


	void OnTriggerExit(Collider collision){

		if(done_trigger == false){
			return;
		}

		// ホバー発火したらウサギを固定
		GameObject rabbit = GameObject.Find("Stage/Player/Girl/FoxyGirl_Static");
		// This stop runs whenever any collider exits while the flag is set, before the Player name
		// check.
		Animation anim_attack = rabbit.GetComponent<Animation>();
		anim_attack.Stop();	

		if(collision.gameObject.name == "Player"){

			Debug.Log (fire_event_exit);

			// 戻す
			GameObject ground = gameObject.transform.parent.gameObject;
			Vector3 ground_position = ground.transform.position;
			ground_position.y += 2.0f;
			ground.transform.position = ground_position;

			GameObject player = GameObject.Find ("Player");
			player.GetComponent<Rigidbody> ().drag = 10.0f;



			GameSingleton.EventManager.fireEvent(fire_event_exit, gameObject);

			Vector3 collider_size = gameObject.GetComponent<BoxCollider> ().size;
	
			collider_size.x = 1.0f;
			collider_size.z = 1.0f;
			gameObject.GetComponent<BoxCollider>().size = collider_size;

			done_trigger = false;


			if(exit_sound != string.Empty){
				GameSingleton.AudioManager.play (exit_sound, 0.5f, false);
				
			}

		}

	}







}
