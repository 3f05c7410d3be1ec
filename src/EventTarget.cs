/*
 * Gives its GameObject the EventTarget tag on Awake; that tag must exist in the project's tag
 * list.
 */
using UnityEngine;

public class EventTarget : MonoBehaviour {
	public string name;

	public void Awake(){
		gameObject.tag = "EventTarget";
	}

}
