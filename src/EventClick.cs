/*
 * Forwards a named event, together with the GameObject given to setGameObject, to
 * EventManager.fireEvent; call setGameObject first or a null object is sent.
 */
using UnityEngine;

public class EventClick {
	private string scenario_class_name;
	private GameObject eventObject;
	public EventClick(){

	}

	public void trigger(string event_name){
		GameSingleton.EventManager.fireEvent(event_name, eventObject);
	}

	public void setGameObject(GameObject obj){
		eventObject = obj;
	}

}
