/*
 * Plays a two-stage statue sequence driven by the event variable "rotate_stat". With "0", statue_1
 * rotates to y 0, statue_2 rotates to y 90, and the state becomes "1". With any other value except
 * "2", statue_1 slides to x -20, statue_2 slides to x 50, and the state becomes "2". With "2" it
 * completes at once. In each playing case the camera visits statue_1, then statue_2, then returns
 * to the player.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// シナリオクラス
/// </summary>
public class RotateStatueStage13 : Scenario
{
    public RotateStatueStage13()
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

        //回転状態を確認（回転状態 : 0（up）   1（未設定）  2（down)）
        string rotate_stat = GameSingleton.EventManager.getVar("rotate_stat");
        // "2" is the final state: once both statues have slid, later fires skip the clip.
        if (rotate_stat == "2")
        {
            onComplete();
            return;
        }

        clip.add(new
            EffectCamera(new Dictionary<string, object>
            {
                {"action", "move"},
                {"time", 2f},
                {"target_object" , targetObj_1},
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


        // The branch is chosen from the value read before the write inside it, and the second
        // statue's branch tests the same local, so both statues always get the same kind of move.
        // Example: a stored "0" gives rotations and stores "1"; the next fire slides and stores
        // "2"; the fire after that does nothing.
        if (rotate_stat == "0")
        {
            clip.add(new
            EffectObject(new Dictionary<string, object>
            {
                {"action", "rotate"},
                {"time", 2f},
                {"delay", 2f},
                {"y", 0},
                {"target_object", targetObj_1}
            }));
            GameSingleton.EventManager.setVar("rotate_stat", "1");
        }
        else
        {
            // Any value other than "0" and "2", including "1", reaches this sliding branch.
            clip.add(new
            EffectObject(new Dictionary<string, object>
            {
                {"action", "position"},
                {"time", 2f},
                {"delay", 2f},
                {"x", -20f},
                {"target_object", targetObj_1}
            }));
            // Written while the clip is being built, so a fire during the animation already sees
            // the new state.
            GameSingleton.EventManager.setVar("rotate_stat", "2");
        }


        // Stop at 4 ends the sound when statue_1's 2-second move, started at delay 2, is over.
        clip.add(new EffectAudio(new Dictionary<string, object>
            {
                {"action", "stop"},
                {"delay", 4f}
            }));

        // Delay 4 with time 2 brings the camera to statue_2 by 6, where its move starts.
        clip.add(new
            EffectCamera(new Dictionary<string, object>
            {
                {"action", "move"},
                {"delay", 4f},
                {"time", 2f},
                {"target_object" , targetObj_2},
            }));

        if (rotate_stat == "0")
        {
            clip.add(new
            EffectObject(new Dictionary<string, object>
            {
                {"action", "rotate"},
                {"time", 2f},
                {"delay", 6f},
                {"y", 90},
                {"target_object", targetObj_2}
            }));
        }
        else
        {
            clip.add(new
            EffectObject(new Dictionary<string, object>
            {
                {"action", "position"},
                {"time", 2f},
                {"delay", 6f},
                {"x", 50f},
                {"target_object", targetObj_2}
            }));
        }


        // The second sound uses the same delay 6 as statue_2's move and stops at 8.
        clip.add(new
            EffectAudio(new Dictionary<string, object>
            {
                {"action", "play"},
                {"delay", 6f},
                {"volume", 1f},
                {"loop", true},
                {"clip", "stone_drag2"}
            }));

        clip.add(new EffectAudio(new Dictionary<string, object>
            {
                {"action", "stop"},
                {"delay", 8f}
            }));

        // Delay 8 is statue_2's delay 6 plus its time 2; only this entry carries the oncomplete
        // keys.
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
    /// Restores camera follow, clears isNowEffect and turns off the screen effect before the base
    /// handler, including on the early return for state "2".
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
