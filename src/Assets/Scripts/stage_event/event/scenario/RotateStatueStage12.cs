/*
 * Turns two statues one after the other. The camera visits statue_1, which rotates to y -45, then
 * statue_2, which rotates to y 90. The drag loop starts and stops around each turn, and the camera
 * finally returns to the player and hands off to finishScenario on the scene manager. No state is
 * read or written, so every fire plays the same sequence.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// シナリオクラス
/// </summary>
public class RotateStatueStage12 : Scenario
{
    public RotateStatueStage12()
    {
    }

    /// <summary>
    /// シナリオの実行 - カメラ位置指定
    /// </summary>
    public override void fire()
    {
        //エフェクト用クリップ
        EffectClip clip = new EffectClip();

        // 回転対象オブジェクト取得
        GameObject targetObj_1 = GameSingleton.EventManager.getTargetGameObject("statue_1");
        GameObject targetObj_2 = GameSingleton.EventManager.getTargetGameObject("statue_2");

        // Each delay below is the previous delay plus its time: camera 0 to 2, first turn 2 to 4,
        // camera to statue_2 4 to 6, second turn 6 to 8, return from 8.
        clip.add(new
            EffectCamera(new Dictionary<string, object>
            {
                {"action", "move"},
                {"time", 2f},
                {"target_object" , targetObj_1},
            }));

        // Starts with the first rotation at 2, and the stop at 4 ends it with that 2-second turn.
        clip.add(new
            EffectAudio(new Dictionary<string, object>
            {
                {"action", "play"},
                {"delay", 2f},
                {"volume", 1f},
                {"loop", true},
                {"clip", "stone_drag2"}
            }));

        clip.add(new
            EffectObject(new Dictionary<string, object>
            {
                {"action", "rotate"},
                {"time", 2f},
                {"delay", 2f},
                {"y", -45},
                {"target_object", targetObj_1}
            }));

        // The sound is stopped between statues and started again at 6, so it plays only while a
        // statue is turning.
        clip.add(new EffectAudio(new Dictionary<string, object>
            {
                {"action", "stop"},
                {"delay", 4f}
            }));

        // This move has no oncomplete keys; only the last camera entry ends the scenario.
        clip.add(new
            EffectCamera(new Dictionary<string, object>
            {
                {"action", "move"},
                {"delay", 4f},
                {"time", 2f},
                {"target_object" , targetObj_2},
            }));

        // Delay 6 is the second camera move's delay 4 plus its time 2.
        clip.add(new
            EffectAudio(new Dictionary<string, object>
            {
                {"action", "play"},
                {"delay", 6f},
                {"volume", 1f},
                {"loop", true},
                {"clip", "stone_drag2"}
            }));

        clip.add(new
            EffectObject(new Dictionary<string, object>
            {
                {"action", "rotate"},
                {"time", 2f},
                {"delay", 6f},
                {"y", 90},
                {"target_object", targetObj_2}
            }));

        clip.add(new EffectAudio(new Dictionary<string, object>
            {
                {"action", "stop"},
                {"delay", 8f}
            }));

        // Delay 8 is the second turn's delay 6 plus its time 2.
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
    /// Unlike the other cleanups it writes no log line. It restores camera follow, clears
    /// isNowEffect and turns the screen effect off before the base handler.
    /// </summary>
    public override void onComplete()
    {
        GameObject.Find("MainCamera").GetComponent<MainCamera>().followPlayer = true;
        GameSingleton.StatusManager.isNowEffect = false;
        GameSingleton.EffectManager.setEffectScreen(false);
        base.onComplete();
    }
}
