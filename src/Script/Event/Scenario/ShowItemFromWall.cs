/*
 * Pushes a wall object out, slides it back, and releases an item inside it. After a 2-second
 * camera pan, the target moves by z 10 at delay 2 and by z -10 at delay 4.1, each over 2 seconds,
 * with a looping "stone_drag2". At 4.1 the "item" child is shown. At 6.1 the loop stops, the item
 * gets the "gravity" action and "find1" plays. At 8 the camera returns to "Player" on the entry
 * carrying the oncomplete keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowItemFromWall: Scenario {
    override public void fire() {
        EffectClip effect_clip = new EffectClip ();
        // The target needs a child named "item". It is looked up twice while the clip is built, so
        // a missing child throws before anything plays.
        GameObject event_obj = GameSingleton.EventManager.getTargetGameObject (param ["target_object"]);
        // オブジェクトに焦点を合わせる
        effect_clip.add (new EffectCamera (new Dictionary<string, object> () {
                { "action", "move" },
                { "time", 2f },
                { "target_object", event_obj }
            }));
        // 手前移動
        effect_clip.add (new EffectObject (new Dictionary<string, object> () {
                { "action", "position" },
                { "time", 2f },
                { "delay", 2f },
                { "z", 10f },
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
        // 中に収める
        effect_clip.add (new EffectObject (new Dictionary<string, object> () {
                { "action", "position" },
                { "time", 2f },
                { "delay", 4.1f },
                { "z", -10f },
                { "target_object", event_obj }
            }));
        // アイテム表示
        effect_clip.add (new EffectEnable (new Dictionary<string, object> () {
                { "action", "show" },
            { "delay", 4.1f },
                { "target_object", event_obj.transform.Find("item").gameObject }
            }));
        // 6.1 is where the return move ends (delay 4.1 plus time 2), so the loop stops and the
        // item gets gravity once the wall is back. The 4.1 start itself leaves a 0.1 gap after the
        // outward move ends at 4.
        effect_clip.add (new EffectAudio (new Dictionary<string, object> () {
                { "action", "stop" },
                { "delay", 6.1f },
            }));
        effect_clip.add (new EffectEnable (new Dictionary<string, object> () {
                { "action", "gravity" },
            { "delay", 6.1f },
            { "target_object", event_obj.transform.Find("item").gameObject }
            }));
        effect_clip.add (new EffectAudio (new Dictionary<string, object> () {
                { "action", "play" },
                { "delay", 6.1f },
                { "volume", 1f },
                { "clip", "find1" },
            }));

            // The return pan waits until 8, 1.9 after the last timed step at 6.1.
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
