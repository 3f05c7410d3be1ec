using UnityEngine;

public class SurfaceGround : Surface {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only the "top" face forwards clicks, to the Ground on its parent; other faces do nothing.
	/// </summary>
	public override void clickSurface(){
		
		if (gameObject.name == "top") {
			GameObject self = gameObject.transform.parent.gameObject;
			if (self.GetComponent<Ground>() != null) {
					self.GetComponent<Ground>().clickSurface();
			}
			
		} 
		
		
		
	}

}
