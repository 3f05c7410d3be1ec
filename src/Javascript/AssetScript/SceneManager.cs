/*
 * Runs a stage scene. Awake loads the stage prefab named by GameManager.load_stage under "Stage"
 * (or only loads save data in develop mode) and finds, then hides, the dialog canvases; Start
 * groups the walls by compass tag. Update sends mouse releases that are not over UI to a delayed
 * raycast that calls clickSurface, and animates the 90-degree stage turns requested by turnStage,
 * finishing each through complete_stage_turn. waitJoystick briefly raises isJoystickOn, and while
 * it is set, surface clicks are ignored. The remaining methods are handlers for the menu, hint,
 * item-select and ending UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SceneManager : MonoBehaviour
{
 
		/// <summary>
		/// Target yaw in degrees for the current or last turn. turnStage moves it in steps of 90,
		/// and it stays between 0 and 360 because 0 becomes 360 before a right turn and 360 becomes
		/// 0 after a turn completes.
		/// </summary>
		public float stage_y = 0;
		public bool turn_left = false;
		public bool isStageTurnning = false;
		private bool isCompleteStageTurn = false;
		/// <summary>
		/// Signed turn amount, +90 for left and -90 for right, passed to Player.setTurn when the
		/// turn completes.
		/// </summary>
		private float turn_rad;
		/// <summary>
		/// True during waitJoystick's window; ClickObject ignores surfaces while it holds.
		/// </summary>
		private bool isJoystickOn = false;
		//ステージへの参照を保持.
		private GameObject stage; 
		/// <summary>
		/// Walls keyed "N", "E", "S" and "W", filled in Start. setWallOpacity indexes these keys,
		/// so it must not run before Start.
		/// </summary>
		private Dictionary<string,GameObject[]> dicWall;
	  // 型とオブジェクト名を指定して、Publicフィールドを設定する
		public GameObject dialogClearCanvas;
		public GameObject dialogMenuCanvas ;
		public GameObject dialogHintCanvas;
		public GameObject dialogHintContentsCanvas;
	
		private HintManager hintManager;
		private GameObject hintNextButton;
	
		public StageInfo stageInfo ;
		public bool joystickTutorial = false ;
		public string endingCanvas ;

		void Awake ()
		{
				stageInfo = GameSingleton.SaveManager.getStageInfo (GameManager.load_stage);
		
				string stage = GameManager.load_stage;
		
				// The prefab is loaded from Resources "Stage/<name>" and parented under "Stage"
				// only when a stage name is set and develop mode is off; otherwise only the save
				// data is loaded here.
				if (stage != string.Empty && !GameManager.develop) {
						GameObject stage_base = Resources.Load ("Stage/" + stage) as GameObject;
						GameObject instance_stage = (GameObject)Object.Instantiate (stage_base);
						instance_stage.transform.parent = GameObject.Find ("Stage").transform;
			
				} else {
						Debug.Log ("Develop Mode ==============");
						GameSingleton.SaveManager.load ();
				}

				this.stage = GameObject.Find ("Stage");

				// Each dialog is found while it is still active, because GameObject.Find skips
				// inactive objects, and then deactivated; the fields keep the references for later
				// SetActive(true) calls.
				dialogClearCanvas = GameObject.Find ("CanvasDialog");
				dialogClearCanvas.SetActive (false);

				dialogMenuCanvas = GameObject.Find ("CanvasDialogMenu");
				dialogMenuCanvas.SetActive (false);

				dialogHintCanvas = GameObject.Find ("CanvasDialogHint");
				dialogHintCanvas.SetActive (false);

				hintManager = new HintManager ();

				// Looked up before the hint contents canvas is deactivated on the next lines.
				hintNextButton = GameObject.Find ("ButtonNextHint");

				dialogHintContentsCanvas = GameObject.Find ("CanvasDialogHintContents");
				dialogHintContentsCanvas.SetActive (false);
		
				// Picks the white flash colour in UpdateHandlerEnding unless changed later.
				endingCanvas = "white";
		
				GameSingleton.EventManager.setStage (GameManager.load_stage);
		
				GameSingleton.StatusManager.isNowEffect = false;
				
		}

		void Start ()
		{
		
				Debug.Log ("GameStart");
				GameSingleton.EventManager.initEventTarget ();
				dicWall = new Dictionary<string, GameObject[]> ();
				dicWall ["N"] = GameObject.FindGameObjectsWithTag ("N_wall");
				dicWall ["E"] = GameObject.FindGameObjectsWithTag ("E_wall");
				dicWall ["S"] = GameObject.FindGameObjectsWithTag ("S_wall");
				dicWall ["W"] = GameObject.FindGameObjectsWithTag ("W_wall");
				// Starts with the walls in the current view's hide set hidden, the same step
				// turnStage takes before each turn.
				setWallOpacity ("hide"); 
				GameObject.Find ("CanvasItemSelect").GetComponent<Canvas> ().enabled = false;
				GameSingleton.SaveManager.initGlobalItem ();
				GameSingleton.ItemManager.checkGlobalItem ();
		}

		void Update ()
		{
				// A release over a UI element is left to the UI; otherwise the raycast runs in a
				// coroutine after a short wait.
				if (Input.GetMouseButtonUp (0)) {
						if (EventSystem.current.IsPointerOverGameObject ()) {
								return;
						}

						StartCoroutine ("ClickObject");
				}
		
				// カメラでステージを回転させます.
				if (isCompleteStageTurn) {
					complete_stage_turn(turn_rad);
					isCompleteStageTurn = false;
					isStageTurnning = false;
					if (stage_y >= 360) { stage_y = 0; }
				}
		
				// Each frame turns the stage 100 degrees per second about a vertical axis through
				// a point built from the player's x and y (y used as z). The turn snaps to stage_y
				// once eulerAngles.y passes the target.
				if (isStageTurnning) {
						GameObject player = GameObject.Find ("Player");

						float gY = stage.transform.eulerAngles.y;
						Vector3 norm = new Vector3 (player.transform.position.x, 0, player.transform.position.y);

						if (turn_left) {
								stage.transform.RotateAround (norm, Vector3.up, 100f * Time.deltaTime);
				  
								// Left turn: eulerAngles.y reads 0 to 360, so passing the target
								// shows as gY above stage_y. For example, target 90 with gY 91.5
								// snaps back to exactly 90.
								if (stage_y < gY) {
										Vector3 currentRotation = stage.transform.eulerAngles;
										currentRotation.y = stage_y;
										stage.transform.eulerAngles = currentRotation;
										isCompleteStageTurn = true;
								}
								// For a target of 360, gY wraps to small values and never exceeds
								// 360, so a gY below 30 ends the turn at 0 instead.
								if (stage_y >= 360 && gY < 30) {
										isStageTurnning = false;
										Vector3 currentRotation = stage.transform.eulerAngles;
										currentRotation.y = 0f;
										stage.transform.eulerAngles = currentRotation;
					    
										isCompleteStageTurn = true;
								}

						} else {
								stage.transform.RotateAround (norm, Vector3.down, 100f * Time.deltaTime);

								// Right turn: a reading of exactly 0 counts as 360, so starting a
								// turn from 360 toward 270 does not end at once.
								if (gY == 0) {
										gY = 360;
								}

								if (stage_y > gY) {
										Vector3 currentRotation = stage.transform.eulerAngles;
										currentRotation.y = stage_y;
										stage.transform.eulerAngles = currentRotation;
										isCompleteStageTurn = true;
								}
				    
								// For a target of 0, gY rolls past 0 to just under 360, so a gY
								// above 330 ends the turn at stage_y.
								if (stage_y <= 0 && gY > 330) {
										isStageTurnning = false;
										Vector3 currentRotation = stage.transform.eulerAngles;
										currentRotation.y = stage_y;
										stage.transform.eulerAngles = currentRotation;
					    
										isCompleteStageTurn = true;
								}
						}
			
						// RotateAround also moves the stage when the pivot is off its origin, so
						// the position is put back at the origin every frame and only the rotation
						// remains.
						stage.transform.position = new Vector3 (0f, 0f, 0f);
						
				}
		}

		/// <summary>
		/// Waits 0.01 s and then raycasts from the current mouse position. Only a hit object
		/// carrying Surface gets clickSurface, and only while isJoystickOn is false, so clicks
		/// inside waitJoystick's window after a UI action are dropped.
		/// </summary>
		private IEnumerator ClickObject ()
		{
        yield return new WaitForSeconds(0.01f);
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit = new RaycastHit ();

				if (Physics.Raycast (ray, out hit)) {
						GameObject obj = hit.collider.gameObject;
						
						//ジョイスティック入力中はみなかったとする
						if (!isJoystickOn) {
								
								Surface surface = obj.GetComponent<Surface> ();
								if (surface != null) {
										surface.clickSurface ();
								}
						}
						
				}

		}

		//シナリオ終了
		public void finishScenario (Scenario scenario)
		{
				scenario.onComplete ();
		}

		public void showClearDialog ()
		{
				// While isNowEffect is set, turnStage ignores turn requests, so the stage cannot
				// rotate behind the clear dialog.
				GameSingleton.StatusManager.isNowEffect = true;
				dialogClearCanvas.SetActive (true);		
		}

		public void showMenuDialog ()
		{
				waitJoystick ();
				GameSingleton.AudioManager.play ("showmenu", 0.5f);
				dialogMenuCanvas.SetActive (true);
		
		}

		public void closeMenuDialog ()
		{
				waitJoystick ();

				GameSingleton.AudioManager.play ("cancel", 0.5f);
				dialogMenuCanvas.SetActive (false);
		}
	

		/// <summary>
		/// Marks the stage cleared in the save data, then resets the stage items and event
		/// variables. giveup does the same without the save step.
		/// </summary>
		public void clearAndReturnMap ()
		{
				GameSingleton.SaveManager.clearStage (GameManager.load_stage);
				GameSingleton.ItemManager.clearStageItem ();
				GameSingleton.EventManager.clearVar ();    
				Application.LoadLevel ("stage_select");
 
		}

		public void giveup ()
		{
				GameSingleton.ItemManager.clearStageItem ();
				GameSingleton.EventManager.clearVar ();    
				Application.LoadLevel ("stage_select");
		}

		public void show_hint ()
		{
				waitJoystick ();
				hintManager.initHintIndex ();
				// closeMenuDialog also plays the cancel sound and starts another joystick wait.
				closeMenuDialog ();   
				dialogHintCanvas.SetActive (true);
		}

		public void hide_hint ()
		{
				waitJoystick ();
				GameSingleton.AudioManager.play ("cancel");
				dialogHintCanvas.SetActive (false);
		}

		/// <summary>
		/// Hides the hint dialog, then asks the "UnityAds" object's UnityAdsScript to show an ad.
		/// </summary>
		public void show_hint_ad ()
		{
				waitJoystick ();
				dialogHintCanvas.SetActive (false);

			
				GameObject.Find ("UnityAds").GetComponent<UnityAdsScript> ().showAD ();
      

		}

		public void showHintContents ()
		{
				waitJoystick ();

				GameSingleton.AudioManager.play ("item_select");

				string hint = hintManager.getHint ();
		
				dialogHintCanvas.SetActive (false);
				// The contents canvas is activated before TextHint is looked up, because
				// GameObject.Find only returns active objects.
				dialogHintContentsCanvas.SetActive (true);

				// UIに必要なコンポーネントを取得する
				Text hintText = GameObject.Find ("TextHint").GetComponent<Text> ();

				hintText.text = hint;
				Debug.Log (hintNextButton);

				// The Next button is shown only when haveNextHint, asked after getHint, reports
				// another hint.
				if (!hintManager.haveNextHint ()) {
						hintNextButton.SetActive (false);
				} else {
						hintNextButton.SetActive (true);
				}
    
		}

		public void hideHintContents ()
		{
				waitJoystick ();
				GameSingleton.AudioManager.play ("cancel");
				dialogHintContentsCanvas.SetActive (false);
		}

	
    


		public void debug (string action)
		{
				closeMenuDialog ();


				// Only "clear" has an effect; any other action just closes the menu.
				switch (action) {
				case "clear":
						showClearDialog ();
						break;
				}
		}

    

		public void setJoystick (bool state)
		{
				isJoystickOn = state;
		}

		//アイテムマニュアル画面欄を開けるようにする
		public void openItemSelect (bool flag)
		{  
				// true swaps the main Canvas for CanvasItemSelect, and false swaps back. Only the
				// Canvas components are toggled, so both objects stay active and GameObject.Find
				// can still find them.
				waitJoystick ();
				if (flag) {
						GameSingleton.AudioManager.play ("showmenu");
						GameObject.Find ("Canvas").GetComponent<Canvas> ().enabled = false;
						GameObject.Find ("CanvasItemSelect").GetComponent<Canvas> ().enabled = true;
				} else {
						GameSingleton.AudioManager.play ("item_select");
						GameObject.Find ("Canvas").GetComponent<Canvas> ().enabled = true;
						GameObject.Find ("CanvasItemSelect").GetComponent<Canvas> ().enabled = false;
				}
		}
    
		//アイテムマニュアル画面欄を閉じる
		public void closeItemSelect ()
		{
				GameSingleton.AudioManager.play ("cancel");
				GameObject.Find ("Canvas").GetComponent<Canvas> ().enabled = true;
				GameObject.Find ("CanvasItemSelect").GetComponent<Canvas> ().enabled = false;
		}

		public void turnStage (string v)
		{
  
				// This guard comes first, so nothing at all happens while an effect or dialog has
				// set isNowEffect.
				if (GameSingleton.StatusManager.isNowEffect) {//メニューを開いている間は回さない
						return;
				} 

				GameSingleton.StatusManager.isNowTurnGround = true;
				//向きを変える間はジョイスティック入力禁止
				waitJoystick ();
		
				//回転中なら何もしない
				if (isStageTurnning) {
						return;
				}
				//カメラの回転
				//回す方向をチェックします.
				if (v == "left") {
						//カメラが回る向きを示すフラグ
						turn_left = true;
						//x回す目標地点座標代入
						stage_y = stage_y + 90;
						turn_rad = 90;
						
				} else {
						//カメラが回る向きを示すフラグ
						turn_left = false;
						//x回す目標地点座標代入
						
						if (stage_y == 0) {
								stage_y = 360;
						}
						
						stage_y = stage_y - 90;
						turn_rad = -90;
				}
		
				// Walls are hidden using the new stage_y before the rotation starts, and
				// complete_stage_turn shows the walls for that angle at the end.
				setWallOpacity ("hide");
				isStageTurnning = true;
		}
  
  
		/// <summary>
		/// Each call starts its own coroutine, so the timer of an earlier call can clear
		/// isJoystickOn before the wait of a later call ends.
		/// </summary>
		public void waitJoystick (float time = 0.2f)
		{
				//向きを変える間はジョイスティック入力禁止
				isJoystickOn = true;
				StartCoroutine ("startWaitJoystick", time);
		}
    
		private IEnumerator startWaitJoystick (float time)
		{
				yield return new WaitForSeconds (time);
				isJoystickOn = false;
				yield return null;
		}
    
		/// <summary>
		/// The string form of StartCoroutine passes a single argument, so the effect and the delay
		/// go in an object array. delayEffect casts the entries back in that order, with the delay
		/// as a boxed float.
		/// </summary>
		public void setTimeoutEffect (Effect ef, float time)
		{ 
				object[] data = new object[2]; 
				data [0] = ef; 
				data [1] = time; 
				StartCoroutine ("delayEffect", data);
		}
    
		private IEnumerator delayEffect (object[] param)
		{
				Effect ef = (Effect)param [0];
				float time = (float)param [1]; 
				yield return new WaitForSeconds (time);
				ef.delayFire (); 
		}
		/// <summary>
		/// Called from Update once a turn snaps. rad is the signed turn_rad, and the Player under
		/// the stage must exist or this call fails.
		/// </summary>
		public void complete_stage_turn(float rad)
		{
				setWallOpacity ("show");//完了時に表示す 
            
				//プレイヤーの向きも合わせる
				stage.transform.Find ("Player").GetComponent<Player> ().setTurn (rad);
				GameSingleton.StatusManager.isNowTurnGround = false;
		}
		private IEnumerator setTimeoutWallOpacity ()
		{
            
				yield return new WaitForSeconds (0.2f);
		}
    
    
		//表示の時と全部ではなく背面の壁以外は消す
		public void setWallOpacity (string flag)
		{
				// stage_y picks which two sides hide and which two show: 0 hides E and S and shows
				// N and W, 90 hides N and E, 180 hides N and W, and any other value, such as 270,
				// hides S and W. "hide" acts only on hideList and "show" only on showList.
				List<GameObject> hideList = new List<GameObject> ();
				List<GameObject> showList = new List<GameObject> ();
				if (flag == "show") {
						if (stage_y == 360) {
								stage_y = 0;
						}
				}
				if (stage_y == 0 || stage_y == 360) {
						hideList.AddRange (dicWall ["E"]);
						hideList.AddRange (dicWall ["S"]);
                
						showList.AddRange (dicWall ["N"]);
						showList.AddRange (dicWall ["W"]);
				} else if (stage_y == 90 || stage_y == (-270)) {
						hideList.AddRange (dicWall ["N"]);
						hideList.AddRange (dicWall ["E"]);
               
						showList.AddRange (dicWall ["W"]);
						showList.AddRange (dicWall ["S"]);              
				} else if (stage_y == 180 || stage_y == (-180)) {
						hideList.AddRange (dicWall ["N"]);
						hideList.AddRange (dicWall ["W"]);
                
						showList.AddRange (dicWall ["E"]);
						showList.AddRange (dicWall ["S"]);              
				} else {
						hideList.AddRange (dicWall ["S"]);
						hideList.AddRange (dicWall ["W"]);
                
						showList.AddRange (dicWall ["E"]);
						showList.AddRange (dicWall ["N"]);
				}
				if (flag == "hide") {
						foreach (GameObject g in hideList) {
								
								Wall[] wList = g.GetComponentsInChildren<Wall> ();
								foreach (Wall w in wList) {
										w.hide ();
								}
								
						}
				}
				
				if (flag == "show") {
						foreach (GameObject g in showList) {
								Wall[] wList = g.GetComponentsInChildren<Wall> ();
								foreach (Wall w in wList) {
										w.show ();
								}
						}
				}
		}

		/// <summary>
		/// Sets FlashImage's alpha to value, in white or black depending on endingCanvas; any other
		/// endingCanvas leaves the image unchanged.
		/// </summary>
		public void UpdateHandlerEnding (float value)
		{
				Debug.Log (endingCanvas);
				if (endingCanvas == "white") {
						GameObject.Find ("FlashImage").GetComponent<Image> ().color = new Color (255, 255, 255, value);
				} else if (endingCanvas == "black") {
						GameObject.Find ("FlashImage").GetComponent<Image> ().color = new Color (0, 0, 0, value);
				}
		}

		public void closeBridgeDialog ()
		{
				// Passes the dialog close to the BridgeGirl component on the object of that name,
				// as openBridge does for its open call.
				GameObject.Find ("BridgeGirl").GetComponent<BridgeGirl> ().closeDialog ();
		}

		public void openBridge ()
		{
				GameObject.Find ("BridgeGirl").GetComponent<BridgeGirl> ().oepnBridge ();
		}
	  
}
