/*
 * Walks the player onto a button event object and presses it. First comes an EffectPlayer move to
 * the target over 2 seconds. At delay 2, the "bottom/button" child is moved by y 4 in 0.1 seconds
 * and the "kachi3" click plays. The audio entry carries the oncomplete keys. So onComplete, which
 * returns the camera to the player and clears the effect state, runs after the click.
 */
using UnityEngine;
using System.Collections.Generic;

public class RideButton: Scenario {
    override public void fire() {
        EffectClip effect_clip = new EffectClip ();
        GameObject event_obj = GameSingleton.EventManager.getTargetGameObject (param ["target_object"]);
        // 移動する
        effect_clip.add (new EffectPlayer (new Dictionary<string, object> () {
                { "action", "move" },
                { "target_object", event_obj },
                { "time", 2f },
                { "delay", 0f },
            }));
        // The button must exist at "bottom/button" under the target. Find returns null otherwise,
        // and reading gameObject throws before the clip plays.
        GameObject button = event_obj.transform.Find ("bottom/button").gameObject;
        effect_clip.add (new EffectObject (new Dictionary<string, object> () {
                { "action", "position" },
                { "target_object", button },
                { "time", 0.1f},
                { "delay", 2f },
                { "y", 4 }
            }));
        effect_clip.add (new EffectAudio (new Dictionary<string, object> () {
                { "action", "play" },
                { "delay", 2f },
                { "volume", 1f },
                { "clip", "kachi3" },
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
