using UnityEngine;

public class Step : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Touching the player raises its drag to 30, and leaving sets it to 3, whatever the drag was
	/// before.
	/// </summary>
	void OnCollisionEnter(Collision collision) {
		if( collision.gameObject.name == "Player" ) {
			GameObject.Find("Player").GetComponent<Rigidbody>().drag = 30;
		}
  	}

	void OnCollisionExit(Collision collision) {
		if( collision.gameObject.name == "Player" ) {
			GameObject.Find("Player").GetComponent<Rigidbody>().drag = 3;
		}
  	}
}
