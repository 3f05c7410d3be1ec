/*
 * Base for event scenarios. The caller stores the parameters and the triggering object through
 * setParam and setGameObject, then calls fire. onComplete fires any "trigger_event" with that same
 * object.
 */
using UnityEngine;
using System.Collections.Generic;

// 衝突通知受けたらロードを予定した演出が行われます
public abstract class Scenario {
    protected Dictionary<string, string> param;
    protected GameObject gameObj;
    abstract public void fire();
    public void setParam(Dictionary<string, string> param) {
        this.param = param;
    }
    public void setGameObject(GameObject obj) {
        gameObj = obj;
    }
    // 終わったときに呼ばれる（必要ならオーバーライド）
    public virtual void onComplete() {
        // 最後にイベントを駆動
        if (param.ContainsKey ("trigger_event")) {
            // param must be set before onComplete runs, since ContainsKey is called on it.
            string event_name = param ["trigger_event"];
            GameSingleton.EventManager.fireEvent (event_name, gameObj);
        }
    }
}
