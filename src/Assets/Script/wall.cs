/*
 * Controls a wall block made of named face children. A SurfaceWall on the front face forwards
 * clicks to clickSurface, which returns while an effect is running, otherwise plays the PopWall
 * animation and a sound, then checks the selected item and once status before triggering
 * click_event. hide and show toggle the renderers and layers of the other five faces.
 */
using UnityEngine;
using LitJson;


/* 
 * ブロックの壁
 * 
 * 
 * [編集ルール]
 * １．６面に半透明の面を文字列名で配置
 * 面：front, back, top, bottom, left, right
 * 
 * ２．全体にＢＯＸコライダー
 * ３．スクリプトをつける
 * 
 *  
 * 
 */


public class Wall : MonoBehaviour
{

	// クリック時のイベント
	public string click_event = "";
	// クリック可能か
	public string event_item = "";
	// 音鳴らす
	public string click_sound = "";
	// どんなイベント
	public string event_type = "";
	// ステータス
	public string status = "";



	void Awake ()
	{
		
		if (gameObject.GetComponent<EventTarget>() != null) {
			gameObject.transform.parent.tag = "EventTarget";
		}
		
	}




	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{

	}


	public void clickSurface ()
	{

		if (GameSingleton.StatusManager.isNowEffect) {
			return;
		}

		Animation anim = gameObject.GetComponent<Animation> ();
		// The animation is not restarted while any clip is already playing on this object.
		if (anim != null && anim.GetClip ("PopWall") != null) {
			if(! anim.isPlaying){
				anim.Play ("PopWall");
			}
		}

		// Unlike Ground, there is no none value here: any non-empty click_sound is played.
		if (click_sound == string.Empty) {
			GameSingleton.AudioManager.play ("pop_ground", 0.5f, false);
		} else {
			GameSingleton.AudioManager.play (click_sound, 0.5f, false);
		}

		// イベントトリガー実行
		if (click_event != string.Empty) { 


			// 持ち物チェック
			if (event_item != string.Empty && !GameSingleton.ItemManager.isSelect (event_item)) {
						
				// A missing item stops here after the sound and animation have played, so the
				// click still gives feedback.
				return;
			}
			
			// 一回きりのイベント
			if (status != "done") {
			
				if (event_type == "once") {
					status = "done";
				}
			
			
				// Unlike Ground, no game object is passed to the EventClick before triggering.
				EventClick ev = new EventClick ();
				ev.trigger (click_event);
			
			
			} 
		} 
	}

	public void hide(){
		
		// front is left out, so it stays visible and keeps its layer while the other faces are
		// hidden.
		Transform back = gameObject.transform.FindChild("back");
		Transform top = gameObject.transform.FindChild("top");
		Transform left = gameObject.transform.FindChild("left");
		Transform right = gameObject.transform.FindChild("right");
		Transform bottom = gameObject.transform.FindChild("bottom");
		
		if (back != null) {
			
			back.GetComponent<MeshRenderer>().enabled = false;
			// Layer 2 is Unity's built-in Ignore Raycast layer, so hidden faces also stop
			// receiving raycasts; show restores layer 0, Default.
			back.gameObject.layer = 2;
			
		}
		
		if (top != null) {	
			
			top.GetComponent<MeshRenderer>().enabled = false;
			top.gameObject.layer = 2;
			
		}
		
		if (left != null) {
			
			left.GetComponent<MeshRenderer>().enabled = false;
			left.gameObject.layer = 2;
			
		}
		
		if (right != null) {
			
			right.GetComponent<MeshRenderer>().enabled = false;
			right.gameObject.layer = 2;
			
		}
		
		if (bottom != null) {
			
			bottom.GetComponent<MeshRenderer>().enabled = false;
			bottom.gameObject.layer = 2;
			
		}	
	}
	
	public void show(){
		
		Transform back = gameObject.transform.FindChild("back");
		Transform top = gameObject.transform.FindChild("top");
		Transform left = gameObject.transform.FindChild("left");
		Transform right = gameObject.transform.FindChild("right");
		Transform bottom = gameObject.transform.FindChild("bottom");
		
		if (back != null) {
			
			back.GetComponent<MeshRenderer>().enabled = true;
			back.gameObject.layer = 0;
			
		}
		
		if (top != null) {	
			
			top.GetComponent<MeshRenderer>().enabled = true;
			top.gameObject.layer = 0;
			
		}
		
		if (left != null) {
			
			left.GetComponent<MeshRenderer>().enabled = true;
			left.gameObject.layer = 0;
			
		}
		
		if (right != null) {
			
			right.GetComponent<MeshRenderer>().enabled = true;
			right.gameObject.layer = 0;
			
		}
		
		if (bottom != null) {
			
			bottom.GetComponent<MeshRenderer>().enabled = true;
			bottom.gameObject.layer = 0;
			
		}
		
	}








}
