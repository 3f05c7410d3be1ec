/*
 * Reveals a button by moving and flipping a target object in a timed clip. The camera pans to it
 * for 2 seconds. The object then moves by y 5 at delay 2, rotates by z 180 at delay 4 and moves by
 * y 10 at delay 6, each over 2 seconds, with a looping "stone_drag2" from delay 2. At 7.8 the loop
 * stops and "stone_drag4" plays. At 8 the camera returns to "Player" on the entry carrying the
 * oncomplete keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowButton: Scenario {
    override public void fire() {
        EffectClip effect_clip = new EffectClip ();
        GameObject event_obj = GameSingleton.EventManager.getTargetGameObject (param ["target_object"]);
        // オブジェクトに焦点を合わせる
        effect_clip.add (new EffectCamera (new Dictionary<string, object> () {
                { "action", "move" },
                { "time", 2f },
                { "target_object", event_obj }
            }));
        // 地形を沈めて、壁を見せる
        // 沈めて
        effect_clip.add (new EffectObject (new Dictionary<string, object> () {
                { "action", "position" },
            { "time", 2f },
                { "delay", 2f },
                { "y", 5f },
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
        // Delay 4 starts the flip just as the y 5 move (delay 2, time 2) ends, so the three steps
        // run one after another.
        effect_clip.add (new EffectObject (new Dictionary<string, object> () {
                { "action", "rotate" },
                { "time", 2f },
                { "delay", 4f },
                { "z", 180f },
                { "target_object", event_obj }
            }));
            effect_clip.add (new EffectObject (new Dictionary<string, object> () {
                { "action", "position" },
                { "time", 2f },
                { "delay", 6f },
                { "y", 10f },
                { "target_object", event_obj }
            }));
            // The stop and the second sound share delay 7.8, 0.2 before the last move ends at 8
            // (delay 6 plus time 2).
            effect_clip.add (new EffectAudio (new Dictionary<string, object> () {
                { "action", "stop" },
                { "delay", 7.8f },
            }));
            effect_clip.add (new EffectAudio (new Dictionary<string, object> () {
                { "action", "play" },
                { "delay", 7.8f },
                { "volume", 1f },
                { "clip", "stone_drag4" },
            }));
            // The return pan starts at 8, when the last move ends. onComplete follows after this
            // further 1-second move.
            effect_clip.add (new EffectCamera (new Dictionary<string, object> () {
                    { "action", "move" },
                    { "time", 1f },
                    { "delay", 8f },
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
