/*
 * Sets up the attached UI Button so that a click with a non-empty item_name pauses joystick input
 * for 0.2 s, records the item and this button's name as the selection, and then closes the
 * item-select canvas.
 */
using UnityEngine; 
using UnityEngine.UI;  

 
public class ButtonImage : MonoBehaviour
{ 
	public string item_name = string.Empty;
 

	void Start ()
	{
		UnityEngine.UI.Button button = GetComponent<UnityEngine.UI.Button> ();
        
       

		button.onClick.AddListener (() => {
				
			Debug.Log ("Clicked."); 
            
            
			// With an empty item_name a click only logs, so a blank slot selects nothing.
			if (item_name == string.Empty) {
				return;
			} 
		
			GameSingleton.SceneManager.waitJoystick(0.2f);
			
			GameSingleton.ItemManager.setSelectedItem (item_name , button.name);
			GameSingleton.SceneManager.openItemSelect (false); 
			
			
		});
	}
    
	void Update ()
	{
	
    
	}
	
	public void OnClick ()
	{
	}
}
