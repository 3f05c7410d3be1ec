/*
 * Rotates the player in place about world up by minus the angle.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	//ステージと一緒に回った分を戻して、カメラの方を向いたままにする
	public void setTurn(float rad) {
		transform.RotateAround(transform.position, Vector3.up, -rad);
	}
}
