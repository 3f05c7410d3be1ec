/*
 * Shows two of four blocks according to SceneManager's stage_y angle. It re-evaluates only on the
 * first Update or when the angle changes.
 */
using UnityEngine;

public class SuperBlockManagerStage18 : MonoBehaviour {
	float current_stage_y = -1;

	bool init_update = false;

	GameObject superBlockA;
	GameObject superBlockB;
	GameObject superBlockC;
	GameObject superBlockD;

	// Use this for initialization
	void Start () {
		superBlockA = GameObject.Find("SuperBlockA");
		superBlockB = GameObject.Find("SuperBlockB");
		superBlockC = GameObject.Find("SuperBlockC");
		superBlockD = GameObject.Find("SuperBlockD");
		current_stage_y = GameSingleton.SceneManager.stage_y;
	}
	
	// Update is called once per frame
	void Update () {

		float stage_y = GameSingleton.SceneManager.stage_y;

		// init_update forces one pass on the first frame, since current_stage_y already equals
		// stage_y after Start.
		if(current_stage_y != stage_y || init_update == false) {
			init_update = true;
			Debug.Log("::::::::::::" + current_stage_y);
			// Only exact values match: 0 or 360 shows A and B, 90 shows B and C, and 180 shows C
			// and D. Any other value, 270 included, shows A and D.
			if(stage_y == 0 || stage_y == 360) {
				superBlockA.SetActive(true);
				superBlockB.SetActive(true);
				superBlockC.SetActive(false);
				superBlockD.SetActive(false);
			} else if(stage_y == 90) {
				superBlockA.SetActive(false);
				superBlockB.SetActive(true);
				superBlockC.SetActive(true);
				superBlockD.SetActive(false);
			} else if(stage_y == 180) {
				superBlockA.SetActive(false);
				superBlockB.SetActive(false);
				superBlockC.SetActive(true);
				superBlockD.SetActive(true);
			} else {
				superBlockA.SetActive(true);
				superBlockB.SetActive(false);
				superBlockC.SetActive(false);
				superBlockD.SetActive(true);
			}
			current_stage_y = GameSingleton.SceneManager.stage_y;
		}

	}
}
