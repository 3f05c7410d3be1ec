/*
 * Slides three ground pieces along x as one timed effect clip: the camera moves to the middle
 * piece, a looping stone-drag sound starts, the three pieces move one after another, the sound
 * stops and the camera returns to the player. The target x is 20, or -20 when the "flag" parameter
 * is "back", so the same scenario can move the ground out or back. The final camera entry names
 * finishScenario on the scene manager's GameObject, with this scenario as its parameter, to mark
 * the end of the clip.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// シナリオクラス
/// </summary>
public class MoveGroundStage15 : Scenario
{
    public MoveGroundStage15()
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
        string flag = param["flag"];

        GameObject move_ground_1 = GameSingleton.EventManager.getTargetGameObject("move_ground_1");
        GameObject move_ground_2 = GameSingleton.EventManager.getTargetGameObject("move_ground_2");
        GameObject move_ground_3 = GameSingleton.EventManager.getTargetGameObject("move_ground_3");

        // All three pieces share this target; any flag value other than exactly "back" keeps 20.
        float x_pos = 20f;

        if (flag == "back")
        {
            x_pos = -20f;
        }
        // The first camera entry has no delay, and its 2-second move is why the sound and the
        // first piece use delay 2.
        clip.add(new
            EffectCamera(new Dictionary<string, object>
            {
                {"action", "move"},
                {"time", 2f},
                {"target_object" , move_ground_2},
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
        // Delays 2, 2.5 and 3, each with time 2, make the last piece's move run from 3 to 5, which
        // is why the sound stop and the camera return below use delay 5.
        clip.add(new
            EffectObject(new Dictionary<string, object>
            {
                {"action", "position"},
                {"delay", 2f},
                {"time", 2f},
                {"x", x_pos},
                {"target_object", move_ground_1}
            }));
        clip.add(new
            EffectObject(new Dictionary<string, object>
            {
                {"action", "position"},
                {"delay", 2.5f},
                {"time", 2f},
                {"x", x_pos},
                {"target_object", move_ground_2}
            }));
        clip.add(new
            EffectObject(new Dictionary<string, object>
            {
                {"action", "position"},
                {"delay", 3f},
                {"time", 2f},
                {"x", x_pos},
                {"target_object", move_ground_3}
            }));
        clip.add(new EffectAudio(new Dictionary<string, object>
            {
                {"action", "stop"},
                {"delay", 5f}
            }));
        // Only this entry carries the oncomplete keys, so the scenario's finish is tied to the
        // camera's return to the player.
        clip.add(new
            EffectCamera(new Dictionary<string, object>
            {
                {"action", "move"},
                {"time", 1f},
                {"delay", 5f},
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
    /// Gives the camera back to the player, clears the effect status and switches the screen effect
    /// off before base.onComplete runs.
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
