/*
 * Activates the "hint" child of gameObj and finishes at once by calling onComplete. onComplete
 * also moves "ItemView" back to local zero before the shared cleanup and any "trigger_event"
 * dispatch.
 */
using UnityEngine;

public class ShowScopHint: Scenario {
    private GameObject item_obj;
    override public void fire() {
        // ヒントの表示
        GameObject hint = gameObj.transform.Find("hint").gameObject;
        hint.SetActive (true);

        onComplete ();
    }
    // 終わったときに呼ばれる（必要ならオーバーライド）
    public override void onComplete() {
        GameObject.Find ("ItemView").transform.localPosition = Vector3.zero;
        GameObject.Destroy (item_obj);
        GameObject.Find ("MainCamera").GetComponent<MainCamera> ().followPlayer = true;
        // 状態更新
        GameSingleton.StatusManager.isNowEffect = false;
        GameSingleton.EffectManager.setEffectScreen (false);
        base.onComplete ();
    }
}
