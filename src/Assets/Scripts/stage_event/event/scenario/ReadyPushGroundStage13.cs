/*
 * Watches three flower switches kept as the event variables "flower_1" to "flower_3". Once all
 * three are "on", it raises the house: it activates "UnderGround", moves the camera to the house,
 * lifts the house to y 30 while the drag loop plays, and then returns the camera to the player. An
 * id of "ng" sets all three flags back to "off". The "done" variable makes the raise happen only
 * once.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// シナリオクラス
/// </summary>
public class ReadyPushGroundStage13 : Scenario
{
    public ReadyPushGroundStage13()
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
        string id = param["id"];
        string done_flg = GameSingleton.EventManager.getVar("done");
        // Any value other than exactly "off" counts as done, so "done" must start as "off" for
        // anything here to run.
        if (done_flg != "off")
        {
            onComplete();
            return;
        }


        // Resets the whole sequence without marking any flower; the player has to set all three
        // again.
        if (id == "ng")
        {
            GameSingleton.EventManager.setVar("flower_1", "off");
            GameSingleton.EventManager.setVar("flower_2", "off");
            GameSingleton.EventManager.setVar("flower_3", "off");
            onComplete();
            return;
        }

        // The id is used directly as the variable name, so it must be one of "flower_1" to
        // "flower_3" to count toward the check below.
        GameSingleton.EventManager.setVar(id, "on");

        string flag_1 = GameSingleton.EventManager.getVar("flower_1");
        string flag_2 = GameSingleton.EventManager.getVar("flower_2");
        string flag_3 = GameSingleton.EventManager.getVar("flower_3");

        // Only an explicit "off" blocks the raise; a flag that holds any other value passes this
        // check.
        if (flag_1 == "off" || flag_2 == "off" || flag_3 == "off")
        {
            onComplete();
            return;
        }
        // Written before the clip is built, so any fire during or after the animation returns at
        // the done check.
        GameSingleton.EventManager.setVar("done", "on");

        GameObject targetObj_house = GameObject.Find("StageObjectHouse");
        GameObject cameraPoint_house = GameSingleton.EventManager.getTargetGameObject("HouseCameraPoint");
        GameObject underGround = GameSingleton.EventManager.getTargetGameObject("UnderGround");

        underGround.SetActive(true);

        clip.add(new
            EffectCamera(new Dictionary<string, object>
            {
                {"action", "move"},
                {"time", 2f},
                {"target_object" , cameraPoint_house},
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

        // Delay 2 waits out the camera move, and 2 + 6 gives the delay 8 used by the sound stop
        // and the camera return.
        clip.add(new
            EffectObject(new Dictionary<string, object>
            {
                {"action", "position"},
                {"time", 6f},
                {"delay", 2f},
                {"y", 30},
                {"target_object", targetObj_house}
            }));

        clip.add(new EffectAudio(new Dictionary<string, object>
            {
                {"action", "stop"},
                {"delay", 8f}
            }));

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
    /// Shared by the early returns and the clip's end: restores camera follow, clears isNowEffect
    /// and turns off the screen effect before base.onComplete runs.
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
