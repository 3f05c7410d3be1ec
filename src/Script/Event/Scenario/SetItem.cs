/*
 * Places an item prefab on an event object. It fires "trigger_event" right away and loads
 * "Prefab/item/" plus the item name from Resources. It then lowers the target by 2.5 on y and puts
 * the new item at that spot as the target's child on layer 5. Finally it calls ItemManager.release
 * with the name.
 */
using UnityEngine;

public class SetItem: Scenario {
    override public void fire() {
        GameObject event_obj = GameSingleton.EventManager.getTargetGameObject (param ["target_object"]);
        string event_name = param ["trigger_event"];
        string item_name = param ["item"];
        // Here the event is fired at the start of fire, and nothing in fire calls onComplete.
        GameSingleton.EventManager.fireEvent (event_name, gameObj);
        Debug.Log ("SET ITEM");
        Debug.Log (event_name);
        // 使うPrefabをロードする
        GameObject item_prefab = (GameObject)Resources.Load ("Prefab/item/" + item_name);
        // そのInstance作る
        GameObject item = (GameObject)GameObject.Instantiate (item_prefab);
        // 場所を変える
        Vector3 position = event_obj.transform.position;
        // The target is moved first, so the item lands at the lowered position. For example, a
        // target at y 3 ends at y 0.5, and so does the item.
        position.y = position.y - 2.5f;
        event_obj.transform.position = position;
        item.transform.position = position;
        item.layer = 5;
        item.transform.parent = event_obj.transform;
        GameSingleton.ItemManager.release (item_name);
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
