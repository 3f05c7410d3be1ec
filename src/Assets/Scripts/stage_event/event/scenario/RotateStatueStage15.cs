/*
 * Runs a three-step statue puzzle counted by the event variable "current_statue_count". Each
 * normal fire rotates the statue named "statue_" plus the "id" parameter to a y angle picked by
 * the count: 145, then 200, then 166. It also moves the count from "0" up to "3"; at "3" or any
 * other value it completes without a clip. The "reset" id turns all three statues to y 315, 45 and
 * 315 together and sets the count back to "0". Both paths end with a camera move to the player
 * that hands off to finishScenario on the scene manager.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// シナリオクラス
/// </summary>
public class RotateStatueStage15 : Scenario
{
    public RotateStatueStage15()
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
        string current_statue_count = GameSingleton.EventManager.getVar("current_statue_count");
        string id = param["id"];

        // Reset plays without first moving the camera, so the three statues turn in place from 0
        // to 2 while the loop plays.
        if (id == "reset")
        {
            // 回転対象オブジェクト取得
            GameObject obj_1 = GameSingleton.EventManager.getTargetGameObject("statue_1");
            GameObject obj_2 = GameSingleton.EventManager.getTargetGameObject("statue_2");
            GameObject obj_3 = GameSingleton.EventManager.getTargetGameObject("statue_3");

            clip.add(new
                EffectAudio(new Dictionary<string, object>
                {
                {"action", "play"},
                {"delay", 0f},
                {"volume", 1f},
                {"loop", true},
                {"clip", "stone_drag2"}
                }));

            // Delay 0 for all three rotations makes them run at the same time as the sound.
            clip.add(new
                EffectObject(new Dictionary<string, object>
                {
                    {"action", "rotate"},
                    {"time", 2f},
                    {"delay", 0f},
                    {"y", 315f},
                    {"target_object", obj_1}
                }));

            clip.add(new
                EffectObject(new Dictionary<string, object>
                {
                    {"action", "rotate"},
                    {"time", 2f},
                    {"delay", 0f},
                    {"y", 45f},
                    {"target_object", obj_2}
                }));

            clip.add(new
                EffectObject(new Dictionary<string, object>
                {
                    {"action", "rotate"},
                    {"time", 2f},
                    {"delay", 0f},
                    {"y", 315f},
                    {"target_object", obj_3}
                }));

            // Stop at 2 matches the 2-second rotations; the camera return below starts at the same
            // moment and carries the oncomplete keys.
            clip.add(new EffectAudio(new Dictionary<string, object>
            {
                {"action", "stop"},
                {"delay", 2f}
            }));

            clip.add(new
                    EffectCamera(new Dictionary<string, object>
                    {
                        {"action", "move"},
                        {"time", 1f},
                        {"delay", 2f},
                        {"target_object", GameObject.Find("Player")},
                        {"oncomplete", "finishScenario"},
                        {"oncompleteparams", this},
                        {"oncompletetarget", GameSingleton.SceneManager.gameObject},
                    }));

            // 画面効果ON
            GameSingleton.EffectManager.setEffectScreen(true);
            //エフェクトクリップを元に演出を行う
            GameSingleton.EffectManager.play(clip);
            // Written after play has been called, so the next normal fire starts again with the
            // 145-degree angle.
            GameSingleton.EventManager.setVar("current_statue_count", "0");
            return;
        }

        // The angle depends only on how many turns have happened, not on which statue is named.
        // Example: count "1" with id "3" turns statue_3 to y 200 and stores "2".
        float y = 0f;

        if (current_statue_count == "0")
        {
            y = 145f;
            GameSingleton.EventManager.setVar("current_statue_count", "1");
        }
        else if (current_statue_count == "1")
        {
            y = 200f;
            GameSingleton.EventManager.setVar("current_statue_count", "2");
        }
        else if (current_statue_count == "2")
        {
            y = 166f;
            GameSingleton.EventManager.setVar("current_statue_count", "3");
        }
        else
        {
            // From "3" on, or with a count other than "0" to "2", nothing turns until a "reset"
            // fire sets the count back to "0".
            onComplete();
            return;
        }


        //対象オブジェクト取得
        GameObject targetObj = GameSingleton.EventManager.getTargetGameObject("statue_" + id);

        // Timeline: camera 0 to 2, rotation and sound 2 to 4, camera return from 4.
        clip.add(new
            EffectCamera(new Dictionary<string, object>
            {
                {"action", "move"},
                {"time", 2f},
                {"target_object" , targetObj},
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

        clip.add(new
            EffectObject(new Dictionary<string, object>
            {
                {"action", "rotate"},
                {"time", 2f},
                {"delay", 2f},
                {"y", y},
                {"target_object", targetObj}
            }));

        clip.add(new EffectAudio(new Dictionary<string, object>
            {
                {"action", "stop"},
                {"delay", 4f}
            }));

        // The oncomplete keys sit on this return move, so the finish comes after the statue has
        // turned.
        clip.add(new
                    EffectCamera(new Dictionary<string, object>
                    {
                        {"action", "move"},
                        {"time", 1f},
                        {"delay", 4f},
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
    /// Restores camera follow, clears isNowEffect and turns off the screen effect before the base
    /// handler, also on the early return once the count is used up.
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
