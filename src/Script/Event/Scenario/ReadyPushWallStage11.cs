/*
 * Drives a switch puzzle through event variables. "switch" arms the puzzle, "switch_1", "switch_5"
 * and "switch_9" record pressed switches, and "switch_done" marks it solved. Each call either
 * updates these variables and finishes at once, or, once all three switches are on, runs the
 * bridge sequence. That sequence hides "BridgeObstacle" and plays a clip that pans to
 * "StageObjectBridge" and moves it by y 10 with a looping drag sound. The clip then pans back to
 * the player.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReadyPushWallStage11: Scenario {
    override public void fire() {
        // イベント駆動
        EffectClip effect_clip = new EffectClip ();

        // 制御用処理（実際は見えないオブジェクトで行う）
        string action = param ["action"];
        // Once solved, every later call ends immediately without touching any variable.
        string done_flag = GameSingleton.EventManager.getVar ("switch_done");
        if (done_flag == "yes") {
            onComplete ();
            return;
        }
        // Arming clears the three switch variables, so each arm starts a fresh attempt.
        if (action == "switch_on") {
            GameSingleton.EventManager.setVar ("switch", "on");
            GameSingleton.EventManager.setVar ("switch_1", "off");
            GameSingleton.EventManager.setVar ("switch_5", "off");
            GameSingleton.EventManager.setVar ("switch_9", "off");
            onComplete ();
            return;
        }
        if (action == "switch_off") {
            GameSingleton.EventManager.setVar ("switch", "off");
            onComplete ();
            return;
        }
        string id = param ["id"];
        // Presses made while "switch" is not "on" are ignored.
        if (GameSingleton.EventManager.getVar ("switch") != "on") {
            onComplete ();
            return;
        }


        // id "0" acts as a reset: it clears the three switch variables but leaves the puzzle
        // armed.
        if (id == "0") {
            GameSingleton.EventManager.setVar ("switch_1", "off");
            GameSingleton.EventManager.setVar ("switch_5", "off");
            GameSingleton.EventManager.setVar ("switch_9", "off");
            onComplete ();
            return;
        } else {
            // Any other id sets "switch_" plus that id to on. For example, after arming, pressing
            // 1 and then 5 still finishes early because switch_9 is off. Pressing 9 next leaves
            // none off, so control falls through to the bridge sequence.
            GameSingleton.EventManager.setVar ("switch_" + id, "on");
            string switch_1 = GameSingleton.EventManager.getVar ("switch_1");
            string switch_5 = GameSingleton.EventManager.getVar ("switch_5");
            string switch_9 = GameSingleton.EventManager.getVar ("switch_9");
            if (switch_1 == "off" || switch_5 == "off" || switch_9 == "off") {
                onComplete ();
                return;
            }
        }

        // Both objects are found by name. BridgeObstacle is deactivated before the clip is played,
        // so it is gone from the start rather than after the animation.
        GameObject event_obj = GameObject.Find ("StageObjectBridge");
        GameObject bridge_obstacle = GameObject.Find ("BridgeObstacle");
        bridge_obstacle.SetActive (false);

        // オブジェクトに焦点を合わせる
        effect_clip.add (new EffectCamera (new Dictionary<string, object> () {
                { "action", "move" },
                { "time", 2f },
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
        effect_clip.add (new EffectCamera (new Dictionary<string, object> () {
                { "action", "move" },
                { "time", 2f },
                { "target_object", event_obj }
            }));
        effect_clip.add (new EffectAudio (new Dictionary<string, object> () {
                { "action", "play" },
                { "delay", 2f },
                { "volume", 1f },
                { "loop", true },
                { "clip", "stone_drag2" },
            }));
        // This move has delay 2 and time 2 + 6 = 8. That is the delay used by the sound stop and
        // the camera return.
        effect_clip.add (new EffectObject (new Dictionary<string, object> () {
                { "action", "position" },
                { "time", 6f },
                { "delay", 2f },
                { "y", 10 },
                { "target_object", event_obj }
            }));
        effect_clip.add (new EffectAudio (new Dictionary<string, object> () {
                { "action", "stop" },
                { "delay", 8f },
            }));
        // Only this final entry carries the oncomplete keys, so onComplete waits until the camera
        // has moved back to "Player".
        effect_clip.add (new EffectCamera (new Dictionary<string, object> () {
                { "action", "move" },
                { "time", 1f },
                { "delay", 8f },
                { "target_object", GameObject.Find("Player") },
                { "oncomplete", "finishScenario" },
                { "oncompleteparams", this },
                { "oncompletetarget", GameSingleton.SceneManager.gameObject }
            }));
        // switch_done is set before play, so a call arriving during the animation already takes
        // the early exit.
        GameSingleton.EventManager.setVar ("switch_done", "yes");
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
