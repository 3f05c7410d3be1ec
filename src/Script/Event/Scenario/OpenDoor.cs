/*
 * Opens a door event object. It finds the object named by the "target_object" parameter, plays its
 * "OpenDoor" animation, hides the lock and enables the collider on the door's plane, all at once.
 * It then queues a key sound and a door sound in one effect clip. The door sound's entry carries
 * the oncomplete keys, which name finishScenario on the SceneManager's object and pass this
 * scenario. onComplete then returns the camera to the player, clears the effect state and lets the
 * base class fire any "trigger_event".
 */
using UnityEngine;
using System.Collections.Generic;

public class OpenDoor: Scenario {
    private GameObject key_obj;
    override public void fire() {
        EffectClip effect_clip = new EffectClip ();
        string target_object = param ["target_object"];
        GameObject event_obj = GameSingleton.EventManager.getTargetGameObject (target_object);
        // イベントオブジェクトにアニメーションをさせる
        Animation anim = event_obj.GetComponent<Animation>();
        anim.Play("OpenDoor");
        // カギ消す
        GameObject key = event_obj.transform.Find ("door/lock_key").gameObject;
        key.SetActive (false);
        // ドア移動
        GameObject door_left = event_obj.transform.Find ("door/left").gameObject;
        GameObject door_right = event_obj.transform.Find ("door/right").gameObject;
        // 地形を置く
        GameObject door_plane = event_obj.transform.Find ("door/Plane").gameObject;
        // Each child is reached by path under the event object. If "door/Plane" or "door/lock_key"
        // is missing, Find returns null and reading gameObject throws before any sound is queued.
        door_plane.GetComponent<MeshCollider> ().enabled = true;
        // カギ音
        effect_clip.add (new EffectAudio (new Dictionary<string, object> () {
                { "action", "play" },
                { "delay", 0f },
                { "volume", 1f },
                { "clip", "key_open" },
                
            }));
        // ドア音
        effect_clip.add (new EffectAudio (new Dictionary<string, object> () {
                { "action", "play" },
                { "delay", 0f },
                { "volume", 1f },
                { "clip", "door_open" },
                { "oncomplete", "finishScenario" },
                { "oncompleteparams", this },
            { "oncompletetarget", GameSingleton.SceneManager.gameObject }
            }));
        GameSingleton.EffectManager.play (effect_clip);
    }
    // 終わったときに呼ばれる（必要ならオーバーライド）
    public override void onComplete() {
        GameObject.Find ("MainCamera").GetComponent<MainCamera> ().followPlayer = true;
        // 状態更新
        GameSingleton.StatusManager.isNowEffect = false;
        GameSingleton.EffectManager.setEffectScreen (false);
        base.onComplete ();
    }
}
