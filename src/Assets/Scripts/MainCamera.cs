using UnityEngine;

public class MainCamera : MonoBehaviour {

	public bool followPlayer = true;

	// Update is called once per frame
	void Update () {
		if (followPlayer) {
			//EffectCameraと同じ位置からプレイヤーを映す
			Vector3 pos = GameObject.Find("Player").transform.position;
			transform.position = new Vector3(100.0f + pos.x, 75 + pos.y, -115 + pos.z);
		}
	}
}
