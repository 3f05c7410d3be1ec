using UnityEngine;
using LitJson;

public class SurfaceWall : Surface {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	
	/// <summary>
	/// Only the "front" face forwards clicks; its parent must have a Wall component.
	/// </summary>
	public override void clickSurface(){
		if (gameObject.name == "front") {
			GameObject wall_object = gameObject.transform.parent.gameObject;
			wall_object.GetComponent<Wall> ().clickSurface();
		}
	}


}
