/*
 * Opens a treasure chest under the scenario's gameObj and then reveals the object registered as
 * "scop". The key and door sounds start together through AudioManager, and the lock is hidden. An
 * effect clip rotates the lid child by -180 on x over 2 seconds. It shows "scop" at delay 2.1,
 * just after those 2 seconds. That last entry carries the oncomplete keys, so onComplete runs only
 * after the reveal.
 */
using UnityEngine;
using System.Collections.Generic;

public class OpenTakaraScop: Scenario {
    private GameObject item_obj;
    override public void fire() {
        EffectClip effect_clip = new EffectClip ();
        // イベントに関連する宝箱
        Debug.Log (gameObj.name);
        // gameObj comes from setGameObject, so it must be set before fire. The "takara" child and
        // its "Chest02_a_M" lid are found by path.
        GameObject takara = gameObj.transform.Find ("takara").gameObject;
        GameObject close = takara.transform.Find ("Chest02_a_M").gameObject;
        GameObject scop = GameSingleton.EventManager.getTargetGameObject ("scop");
        // カギ音
        GameSingleton.AudioManager.play ("key_open", 0.5f, false);
        // ドア音
        GameSingleton.AudioManager.play ("door_open", 0.5f, false);
        // カギ消す
        GameObject key = takara.transform.Find ("lock_key").gameObject;
        key.SetActive (false);
        // ゆっくり空ける
        effect_clip.add (new EffectObject (new Dictionary<string, object> () {
                { "action", "rotate" },
                { "time", 2f },
                { "x", -180 },
                { "target_object", close }
            }));
        // 神表示
        effect_clip.add (new EffectEnable (new Dictionary<string, object> () {
                { "action", "show" },
            { "delay", 2.1f },
                { "target_object", scop },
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
