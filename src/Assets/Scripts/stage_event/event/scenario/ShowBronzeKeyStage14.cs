/*
 * Checks seven ground switches, "g_1" to "g_7", kept as event variables. Once all are set, it
 * lowers "WallObstacle" to y -30 while the drag loop plays and the camera watches, and then
 * returns the camera to the player. The "action" and "id" parameters choose the path:
 * "exit_ground" does nothing, an id of "ng" clears all seven flags, "enter_ground" sets the flag
 * named by id, and any other action runs the check. The "done" variable stops every path after the
 * first success.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// シナリオクラス
/// </summary>
public class ShowBronzeKeyStage14 : Scenario
{
    public ShowBronzeKeyStage14()
    {
    }

    /// <summary>
    /// シナリオの実行 - カメラ位置指定
    /// </summary>
    public override void fire()
    {
        //エフェクト用クリップ
        EffectClip clip = new EffectClip();

        // パラメータ取得
        string action = param["action"];
        string done_flg = GameSingleton.EventManager.getVar("done");
        // Any value other than exactly "off" counts as done, so "done" must start as "off" for
        // this scenario to react.
        if (done_flg != "off")
        {
            onComplete();
            return;
        }

        // Returns before the id parameter is read, so leaving a ground piece changes no flag.
        if (action == "exit_ground")
        {
            onComplete();
            return;
        }

        string id = param["id"];
        // "ng" is tested before the action, so it clears every flag whatever action comes with it,
        // including "enter_ground".
        if (id == "ng")
        {
            GameSingleton.EventManager.setVar("g_1", "off");
            GameSingleton.EventManager.setVar("g_2", "off");
            GameSingleton.EventManager.setVar("g_3", "off");
            GameSingleton.EventManager.setVar("g_4", "off");
            GameSingleton.EventManager.setVar("g_5", "off");
            GameSingleton.EventManager.setVar("g_6", "off");
            GameSingleton.EventManager.setVar("g_7", "off");
            onComplete();
            return;
        }
        if (action == "enter_ground")
        {
            // The id is used as the variable name and must be one of "g_1" to "g_7" to count.
            // Entering only sets a flag; the wall moves only when a later fire with another action
            // passes the check below.
            GameSingleton.EventManager.setVar(id, "on");
            onComplete();
            return;
        }

        string flag_1 = GameSingleton.EventManager.getVar("g_1");
        string flag_2 = GameSingleton.EventManager.getVar("g_2");
        string flag_3 = GameSingleton.EventManager.getVar("g_3");
        string flag_4 = GameSingleton.EventManager.getVar("g_4");
        string flag_5 = GameSingleton.EventManager.getVar("g_5");
        string flag_6 = GameSingleton.EventManager.getVar("g_6");
        string flag_7 = GameSingleton.EventManager.getVar("g_7");

        Debug.Log("check!");
        Debug.Log(flag_1);
        Debug.Log(flag_5);

        // Only an explicit "off" blocks the wall; a flag that holds any other value passes.
        if (flag_1 == "off" || flag_2 == "off" || flag_3 == "off" ||
            flag_4 == "off" || flag_5 == "off" || flag_6 == "off" ||
            flag_7 == "off")
        {
            onComplete();
            return;
        }
        // Written before the clip plays, so every later fire returns at the done check.
        GameSingleton.EventManager.setVar("done", "on");

        GameObject wall = GameObject.Find("WallObstacle");

        clip.add(new
            EffectCamera(new Dictionary<string, object>
            {
                {"action", "move"},
                {"time", 2f},
                {"target_object" , wall},
            }));

        clip.add(new
            EffectAudio(new Dictionary<string, object>
            {
                {"action", "play"},
                {"delay", 2f},
                {"volume", 1f},
                {"loop", true},
                {"clip", "stone_drag2"}
            }));

        // Delay 2 waits for the 2-second camera move, and 2 + 6 = 8 is where the sound stops and
        // the camera returns.
        clip.add(new
            EffectObject(new Dictionary<string, object>
            {
                {"action", "position"},
                {"time", 6f},
                {"delay", 2f},
                {"y", -30},
                {"target_object", wall}
            }));

        clip.add(new EffectAudio(new Dictionary<string, object>
            {
                {"action", "stop"},
                {"delay", 8f}
            }));

        // Only this entry carries the oncomplete keys, handing the finish to finishScenario on the
        // scene manager's GameObject.
        clip.add(new
            EffectCamera(new Dictionary<string, object>
            {
                {"action", "move"},
                {"time", 1f},
                {"delay", 8f},
                {"target_object", GameObject.Find("Player")},
                {"oncomplete", "finishScenario"},
                {"oncompleteparams", this},
                {"oncompletetarget", GameSingleton.SceneManager.gameObject},
            }));

        // 画面効果ON
        GameSingleton.EffectManager.setEffectScreen(true);
        //エフェクトクリップを元に演出を行う
        GameSingleton.EffectManager.play(clip);
    }

    /// <summary>
    /// Shared by every early return and by the clip's end: restores camera follow, clears
    /// isNowEffect and turns the screen effect off before base.onComplete runs.
    /// </summary>
    public override void onComplete()
    {
        Debug.Log("oncomplete");
        GameObject.Find("MainCamera").GetComponent<MainCamera>().followPlayer = true;
        GameSingleton.StatusManager.isNowEffect = false;
        GameSingleton.EffectManager.setEffectScreen(false);
        base.onComplete();
    }
}
