/*
 * Tracks the order in which four ground pieces are stepped on, using the event variables
 * "current_pop_ground" (the last id) and "pop_ground_flag". Stepping on "1" starts a run as
 * "true". Any of "2" to "4" that does not directly follow the id one lower sets the flag to
 * "false". Reaching "4" with the flag still "true" fires the "move_sea_4" event. No clip is
 * played, and every path completes at once.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// シナリオクラス
/// </summary>
public class PopGroundStage15 : Scenario
{
    static Dictionary<string, int> audioLength = new Dictionary<string, int>()
    {
        {"warning_1", 5},
        {"warning_2", 5},
        {"warning_3", 5},
        {"warning_error", 5},
    };

    public PopGroundStage15()
    {
    }

    public override void fire()
    {
        // パラメータ取得
        string id = param["id"];
        // Id "0" returns before either variable is read or written, so it leaves the current run
        // unchanged.
        if (id == "0")
        {
            onComplete();
            return;
        }

        string flag = GameSingleton.EventManager.getVar("pop_ground_flag");
        string before_id = GameSingleton.EventManager.getVar("current_pop_ground");

        // Example: ids 1, 2, 3, 4 in order keep "true" and fire the event. With 1, 2, 4 the stored
        // id before 4 is "2", so the flag becomes "false" and nothing fires.
        switch (id)
        {
            case "1":
                flag = "true";
                break;
            case "2":
                if (before_id != "1")
                {
                    flag = "false";
                }
                break;
            case "3":
                if (before_id != "2")
                {
                    flag = "false";
                }
                break;
            case "4":
                if (before_id != "3")
                {
                    flag = "false";
                }
                if (flag == "true")
                {
                    Debug.Log("CLEAR!!!!!!!!!!!");
                    // The event is passed this scenario's gameObj.
                    GameSingleton.EventManager.fireEvent("move_sea_4", this.gameObj);
                }
                break;

        }
        // Every id, including ones the switch does not list, becomes the stored previous id and
        // breaks a sequence in progress.
        before_id = id;
        GameSingleton.EventManager.setVar("current_pop_ground", before_id);
        GameSingleton.EventManager.setVar("pop_ground_flag", flag);
        onComplete();
    }

    public override void onComplete()
    {
        Debug.Log("oncomplete");
        GameObject.Find("MainCamera").GetComponent<MainCamera>().followPlayer = true;
        GameSingleton.StatusManager.isNowEffect = false;
        GameSingleton.EffectManager.setEffectScreen(false);
        base.onComplete();
    }
}
