/*
 * Lets the mouse drag the "Map" object and fling it with inertia. A press stores the mouse and map
 * positions, and while the button is held the map follows the mouse offset from the press point.
 * On release, the mouse velocity over the last frame becomes inertiaVel, which then falls linearly
 * by LinerDrag each frame. At the end of every frame the map is clamped to x in [-2, 2] and y in
 * [-35, 0]. drag_flag is set once the pointer moves more than 0.05 units from the press point, and
 * this class never clears it.
 */
using UnityEngine;

public class FlickMove : MonoBehaviour
{
	// マップのドラッグ中座標起点
	private Vector3 clickStartPos;  
	 
	// マップのドラッグ開始時座標
	private Vector3 transStartPos;  
	// 前回のマウスの位置
	private Vector3 prevMousePos;

	// 慣性用速度
	private Vector3 inertiaVel;
	// 現在ドラッグ中かどうか
	private bool isDragging;
    

	// 抵抗力
	public float LinerDrag = 60f;  // [m/s^2]
    
	public bool drag_flag = false;
	//intial position
	public Vector3 initial_map_position;
    
	GameObject map_object;
    
	void Awake ()
	{

		// The map is looked up by name once, so an object named "Map" must exist when Awake runs
		// or every Update fails.
		map_object = GameObject.Find ("Map");  
		initial_map_position = map_object.transform.position;
             
	}
	//==============================
	void Update ()
	{
		// マウスの位置

		Vector3 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
        
		// 直前のフレームから経過した時間
		float deltaTime = Time.deltaTime;
        
		// ドラッグ開始
		if (Input.GetMouseButtonDown (0)) {
			// ドラッグ中座標起点を 初期化
			clickStartPos = mousePos;
			// ドラッグ開始時座標を取得
			transStartPos = map_object.transform.position;
			// ドラッグ中フラグを立てる
			isDragging = true;
		}
       
		// The release speed is the last frame's mouse displacement over deltaTime: moving 0.5
		// units in 0.02 s gives 25 units/s.
		if (Input.GetMouseButtonUp (0)) {
			// マウスを離した瞬間の速度を算出
			inertiaVel = (mousePos - prevMousePos) / deltaTime;
			// ドラッグ中フラグをOFFに
			isDragging = false;
		}
 
		// ドラッグ中の処理
		if (isDragging) {
			// マウスの移動量をgameObjectに反映(慣性のため、移動前の座標にたす)
			map_object.transform.position = transStartPos + mousePos - clickStartPos;
           
			Vector3 diff_pos = mousePos - clickStartPos;
           
			float abs_x = System.Math.Abs (diff_pos.x);
			float abs_y = System.Math.Abs (diff_pos.y);
          
			// Either axis alone counts, so moving 0.06 units sideways with no vertical movement
			// already marks a drag.
			if (abs_x > 0.05 || abs_y > 0.05) {
				drag_flag = true;
			} 
		} else {
			// マウスを離した後の動きの減衰処理
      
			// 現在の位置に慣性の速度を加算
			map_object.transform.position += inertiaVel * deltaTime;
            
			// 速度の抵抗変化値を算出
			float newInertiaDrag = inertiaVel.magnitude - LinerDrag * deltaTime;
			// The drag is linear rather than proportional. At 25 units/s with LinerDrag 60, the
			// speed drops by 60 units/s every second, so it stops after about 0.42 s; clamping to
			// zero keeps the direction from reversing.
			if (newInertiaDrag <= 0f) {
				// 慣性が無くなったらゼロベクトルに
				inertiaVel = Vector3.zero;
			} else {
				// 慣性を抵抗で減らしていく
				inertiaVel = inertiaVel.normalized * newInertiaDrag;
			}
		}
       
		// The clamp runs every frame after both dragging and inertia, so neither can leave the map
		// outside the bounds, while inertiaVel itself keeps its value.
		Vector3 trans_position = map_object.transform.position;

		if(map_object.transform.position.x < -2){
			trans_position.x = -2;		
		}else if(map_object.transform.position.x > 2){
			trans_position.x = 2;		
		}

		if(map_object.transform.position.y < -35){
			trans_position.y = -35;		
		}
		
		if(map_object.transform.position.y > 0){
			trans_position.y = 0;		
		}

		map_object.transform.position = trans_position;


		       
		// マウスのワールド座標を保存
		prevMousePos = mousePos;
	}
    
}
