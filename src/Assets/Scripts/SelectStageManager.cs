/*
 * Runs the stage-select map. Awake loads the save, shows or hides each stage marker by its saved
 * state, counts mine stages and centres the map on the focus stage. Releasing the mouse starts a
 * coroutine that raycasts after a short delay. Unless FlickMove reports a drag, it tweens the map
 * to the tapped stage and opens its dialog. goStage then records the stage and loads the loading
 * scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class SelectStageManager : MonoBehaviour
{
	GameObject DialogCanvas;

	/// <summary>
	/// Number of the last tapped stage. It is static, so it outlives this component.
	/// </summary>
	static public int selected_stage_id = 0;

	FlickMove flickMove;

    void Awake()
    {
		GameSingleton.SaveManager.load();
		
		DialogCanvas = GameObject.Find("Canvas");
		// The dialog is found before it is hidden, because GameObject.Find does not return
		// inactive objects.
		DialogCanvas.SetActive(false);


		flickMove = GameObject.Find("Camera").GetComponent<FlickMove>();

		int stage_max = 30;

		int clearedMineNum = 0;
		// Markers are looked up by the names stage_1 to stage_29, and missing ones are skipped.
		for (int i = 1;i < stage_max; i++) {
			string text_name = "stage_" + i;
			GameObject textObj = GameObject.Find(text_name);
			
			if(textObj != null) {
				StageInfo stageInfo = GameSingleton.SaveManager.getStageInfo(text_name);
				//英1は強制的に表示
				if(text_name == "stage_1"){
					// This also opens stage_1 in the save record itself, so a later save keeps it.
					stageInfo.isOpen = true;
				}

				if(stageInfo.isOpen) {

					GameObject flag = textObj.transform.Find("stage_obj/Circle/flag").gameObject;
					//全部最初はfalse
					flag.SetActive(false);

					// A mine stage shows icon3 and its flag, even when it is also cleared. A
					// cleared stage without a mine gets icon2.
					if(stageInfo.isMine) {
						SpriteRenderer imagecomponent = textObj.transform.Find("stage_obj/Circle").GetComponent<SpriteRenderer>();
						imagecomponent.sprite = Resources.Load<Sprite>("Image/SelectStage/map_icon3");
						flag.SetActive(true);
						clearedMineNum ++;
					} else if(stageInfo.isClear) {
						SpriteRenderer imagecomponent = textObj.transform.Find("stage_obj/Circle").GetComponent<SpriteRenderer>();
						imagecomponent.sprite = Resources.Load<Sprite>("Image/SelectStage/map_icon2");
					}
					textObj.SetActive(true);
				} else {
					textObj.SetActive(false);
				}

				GameObject mineNumObj = GameObject.Find("mine_num");
				// The count is rewritten for every marker found, so the text ends with the full
				// count.
				mineNumObj.GetComponent<Text>().text = "" + clearedMineNum;
				//1は表示
				if(text_name == "stage_1") {
					textObj.SetActive(true);
				}

			}
		}
		
		if(GameManager.stage_select_focus_id == string.Empty) {
			GameManager.stage_select_focus_id = "stage_1";
		}

		Vector3 initial_map_position = GameObject.Find("Camera").GetComponent<FlickMove>().initial_map_position;

		GameObject focusStageObj = GameObject.Find(GameManager.stage_select_focus_id);
		
		// The map is set to this offset as an absolute position, so this centres the stage only if
		// the map starts at the origin. For example, with the initial position at (0,0) and the
		// stage at (5,2), the map moves to (-5,-2).
		float diff_x = initial_map_position.x - focusStageObj.transform.position.x;
		float diff_y = initial_map_position.y - focusStageObj.transform.position.y;
		
		GameObject moveTargetObj = GameObject.Find("Map");

		Vector3 pos = new Vector3(
			diff_x,
			diff_y,
			moveTargetObj.transform.position.z
			);
		
		moveTargetObj.transform.position = pos;
	}

    // Start is called before the first frame update
    void Start()
    {
		
    }

    // Update is called once per frame
    void Update()
    {
		//タッチ判定
		if (Input.GetMouseButtonUp(0)) {
			StartCoroutine("ClickObject");
		}
    }
	
	//クリックオブジェクトの取得と結果
	IEnumerator ClickObject()
	{
		//Dragっぽく判定するためにディレイいれる。
		yield return new WaitForSeconds(0.01f);		
		// タッチした位置から、Rayを生成
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = new RaycastHit();
		// Rayが何かに当たっていれば
		if (Physics.Raycast(ray, out hit)) {
			// Rayが最初に衝突したオブジェクトを取得
			GameObject obj = hit.collider.gameObject;
			// Taps are ignored while FlickMove reports a drag. The flag is cleared below after
			// every release, whether or not something was hit.
			if(obj.name == "stage_obj" && !flickMove.drag_flag ) {

				// The MapStageObject on stage_obj holds the number used to build the stage_N name.
				int stage_id = obj.GetComponent<MapStageObject>().stage_id;

				//オブジェクトにfocus
				focusStage("stage_" + stage_id);

				selected_stage_id = stage_id;

				DialogCanvas.SetActive(true);

				GameObject.Find("TextStageName").GetComponent<Text>().text = "STAGE " +stage_id;
			}
		}	
		flickMove.drag_flag = false;
	}
	
	public void focusStage(string stage_id) {

		Vector3 initial_map_position = GameObject.Find("Camera").GetComponent<FlickMove>().initial_map_position;

		GameObject focusStageObj = GameObject.Find(stage_id);

		// Unlike Awake, this adds the offset to the map's current position, using MoveBy over 0.2
		// seconds.
		float diff_x = initial_map_position.x - focusStageObj.transform.position.x;
		float diff_y = initial_map_position.y - focusStageObj.transform.position.y;
		
		GameObject moveTargetObj = GameObject.Find("Map");
		Hashtable args = new Hashtable();
		args.Add("x",diff_x);
		args.Add("y",diff_y);
		args.Add("time",0.2);
		args.Add("islocal",true);
		args.Add("easetype",iTween.EaseType.easeInOutQuad);
		iTween.MoveBy(moveTargetObj,args);
	}

	/// <summary>
	/// The stage is passed on through the static GameManager.load_stage before the scene switches
	/// to loading.
	/// </summary>
	public void goStage(string stage_name) {
		GameManager.load_stage = stage_name;
		Application.LoadLevel("loading");
	}

	public void closeDialog() {
		DialogCanvas.SetActive(false);
	}
}
