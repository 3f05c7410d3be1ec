/*
 * Fires an enter event and an exit event when the Player passes through a trigger, with optional
 * sounds. Entry widens the box collider to 15 on x and z and exit shrinks it back to 1, with
 * done_trigger making each exit follow one handled entry; empty event names are skipped.
 */
using UnityEngine;
using LitJson;


public class TriggerEvent : MonoBehaviour {


	public bool done_trigger = false;

	public string fire_event_enter = "";
	public string fire_event_exit = "";

	public string enter_sound = "";
	public string exit_sound = "";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider collision){


		if(done_trigger == true){
			return;
		}

		if(collision.gameObject.name == "Player"){

			done_trigger = true;


			
			Vector3 collider_size = gameObject.GetComponent<BoxCollider> ().size;
	
			collider_size.x = 15.0f;
			collider_size.z = 15.0f;
			gameObject.GetComponent<BoxCollider>().size = collider_size;
			
			if(enter_sound != string.Empty){
				GameSingleton.AudioManager.play (enter_sound, 0.5f, false);
				
			}

			if(fire_event_enter != string.Empty){
				GameSingleton.EventManager.fireEvent(fire_event_enter, gameObject);
			}
		}
	}


	void OnTriggerExit(Collider collision){

		if(done_trigger == false){
			return;
		}

		// Any collider leaving while the flag is set stops the character animation, even one other
		// than the Player.
		GameObject rabbit = GameObject.Find("Stage/Player/Girl/FoxyGirl_Static");
		Animation anim_attack = rabbit.GetComponent<Animation>();
		anim_attack.Stop();	

		if(collision.gameObject.name == "Player"){

			if(fire_event_exit != string.Empty){
				GameSingleton.EventManager.fireEvent(fire_event_exit, gameObject);
			}

			Vector3 collider_size = gameObject.GetComponent<BoxCollider> ().size;
	
			collider_size.x = 1.0f;
			collider_size.z = 1.0f;
			gameObject.GetComponent<BoxCollider>().size = collider_size;

			// Clearing the flag lets the next Player entry fire again.
			done_trigger = false;


			if(exit_sound != string.Empty){
				GameSingleton.AudioManager.play (exit_sound, 0.5f, false);
				
			}

		}

	}







}
