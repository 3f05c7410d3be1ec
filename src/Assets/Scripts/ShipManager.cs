/*
 * Tracks a ship on a 4 by 9 grid whose cells are written as an x-then-y digit string. Each
 * checkEnableMove call moves the ship one cell in the direction given by the shared rotate
 * variable and records whether it is still on the listed route.
 */
using UnityEngine;
using System.Collections.Generic;
public class ShipManager : MonoBehaviour {
	public List<string> listRoot;
	static Dictionary<string, int> ab;

	public int current_x = 1;

	public int current_y = 1;

	public bool isClear = true;

	public string current = "11";

	// Use this for initialization
	void Start () {
		listRoot  = new List<string>(){
			"11","21","22","23","13","14","15","25","26","27","28","38","48"
		};
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public bool checkEnableMove() {
		int next_x = current_x;
		int next_y = current_y;
		// 0 is +x; 90 and -270 are +y; 180 and -180 are -x; 270 and -90 are -y. Any other value
		// makes no step.
		string rad = GameSingleton.EventManager.getVar("rotate");
		Debug.Log("rad:" + rad);
		switch (rad) {
			case "0" :
				next_x ++;
				break;
			case "180":
				next_x --;
				break;
			case "90":
				next_y ++;
				break;
			case "270":
				next_y --;
				break;
			case "-180":
				next_x --;
				break;
			case "-90":
				next_y --;
				break;
			case "-270":
				next_y ++;
				break;
			default:
				break;
		}

		string next = next_x + string.Empty + next_y;

		// current takes the attempted cell before the checks, so a rejected move still changes it.
		current = next;

		Debug.Log(next);
		//4×9ではみ出してないか判定
		if(next_x < 1 || next_x > 4) {
			return false;
		} else if(next_y < 1 || next_y > 9) {
			return false;
		} else if( next == "32" || next == "24" || next == "47" || next == "49") {
			//通過できないポイントか
			return false;
		}

		current_x = next_x;
		current_y = next_y;


		Debug.Log(next);
		//ゴール判定
		if(listRoot.Contains(next)){
		} else {
			// Leaving the route once keeps isClear false until init. For example, from 11 with
			// rotate 90 the ship reaches 12, which is not in listRoot.
			isClear = false;
		}
		return true;
	}


	public void init()
	{
		isClear = true;
		current_x = 1;
		current_y = 1;
		current = "11";
	}
}
