/*
 * Sends a click on the attached Button to the scene's SelectStageManager, which goes to the stage
 * named "stage_" plus the static selected_stage_id as it stands when the click happens.
 */
using UnityEngine; 
using UnityEngine.UI;  

public class ButtonStageSelect : MonoBehaviour
{
		void Start ()
		{
				UnityEngine.UI.Button button = GetComponent<UnityEngine.UI.Button> ();


				button.onClick.AddListener (() => {
						string stage = "stage_" + SelectStageManager.selected_stage_id;
						GameObject.Find ("SelectStageManager").GetComponent<SelectStageManager> ().goStage (stage);

				});
		}
    
		void Update ()
		{
	
    
		}
}
