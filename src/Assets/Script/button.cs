/*
 * Fires the configured event once, the first time a collider named Player touches this object;
 * every collision is logged, and later hits are ignored.
 */
using UnityEngine;
using LitJson;


public class Button : MonoBehaviour {


	private bool done_trigger = false;

	public string fire_event = "";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnCollisionEnter(Collision collision){
	
		Debug.Log (collision.gameObject.name);

		if(done_trigger == true){
			return;
		}

		if(collision.gameObject.name == "Player"){
			Debug.Log (fire_event);
			done_trigger = true;
			GameSingleton.EventManager.fireEvent(fire_event, collision.gameObject);

		}

	}



}
