/*
 * Turns a ground object a quarter step on each fire, storing the angle in the "rotate" event
 * variable as 0, 90, 180 or 270. It sets two obstacle colliders for the new angle before anything
 * moves. The clip pans to the target, passes the angle as y to a 2-second rotate at delay 2 with a
 * looping drag sound, and stops the sound at 4. It then pans back to "Player" on the entry
 * carrying the oncomplete keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class RotateGroundStage3: Scenario {
    override public void fire() {
        // イベント駆動
        EffectClip effect_clip = new EffectClip ();
        GameObject event_obj = GameSingleton.EventManager.getTargetGameObject (param ["target_object"]);
        // The stored text must parse as a float, so "rotate" has to be set before this scenario
        // first fires.
        float rotate = float.Parse(GameSingleton.EventManager.getVar ("rotate"));
        // 270 or more wraps to 0; any smaller value gains 90. For example, 180 becomes 270.
        if (rotate < 270) {
            rotate += 90;
        } else {
            rotate = 0;
        }
        GameSingleton.EventManager.setVar ("rotate", string.Empty + rotate);
        Debug.Log (rotate);
        // Here the special cases are 90 and 0. 90 enables 1 and disables 2, and 0 disables 1 and
        // leaves 2 as it was. 180, 270 and any other value enable both. So after 270 wraps to 0,
        // collider 2 keeps the enabled state from the 270 step and only 1 is off.
        if (rotate == 90) {
            GameObject.Find ("ColliderObstacle2").GetComponent<BoxCollider> ().enabled = false;
            GameObject.Find ("ColliderObstacle1").GetComponent<BoxCollider> ().enabled = true;
        } else if (rotate == 0) {
            GameObject.Find ("ColliderObstacle1").GetComponent<BoxCollider> ().enabled = false;
        } else {
            GameObject.Find ("ColliderObstacle1").GetComponent<BoxCollider> ().enabled = true;
            GameObject.Find ("ColliderObstacle2").GetComponent<BoxCollider> ().enabled = true;
        }

        // オブジェクトに焦点を合わせる
        effect_clip.add (new EffectCamera (new Dictionary<string, object> () {
                { "action", "move" },
                { "time", 2f },
                { "target_object", event_obj }
            }));


        // 地形を回転させる
        effect_clip.add (new EffectObject (new Dictionary<string, object> () {
            { "action", "rotate" },
            { "time", 2f },
            { "delay", 2f },
            { "y", rotate },
            { "target_object", event_obj }
        }));
        // 音つけて
        effect_clip.add (new EffectAudio (new Dictionary<string, object> () {
                { "action", "play" },
                { "delay", 2f },
                { "volume", 1f },
                { "loop", true },
                { "clip", "stone_drag2" },
            }));
        // The stop at delay 4 matches the rotation's end (delay 2 plus time 2), so the looping
        // drag runs only during the turn.
        effect_clip.add (new EffectAudio (new Dictionary<string, object> () {
            { "action", "stop" },
            { "delay", 4f },
            }));
        // This entry carries the oncomplete keys, so the shared cleanup in onComplete waits for
        // this 1-second pan.
        effect_clip.add (new EffectCamera (new Dictionary<string, object> () {
            { "action", "move" },
            { "time", 1f },
            { "delay", 4f },
            { "target_object", GameObject.Find("Player") },
            { "oncomplete", "finishScenario" },
            { "oncompleteparams", this },
            { "oncompletetarget", GameSingleton.SceneManager.gameObject }
        }));
        GameSingleton.EffectManager.setEffectScreen (true);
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
