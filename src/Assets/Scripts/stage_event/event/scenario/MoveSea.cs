/*
 * Moves the "sea" object along z to the value of the "y" parameter while a looping "move_sea"
 * sound plays, after hiding the obstacle that matches the "id" parameter. Event variables gate it.
 * Once "move_sea_done" is "on", which id "4" sets, every later call completes at once. Id "3" runs
 * only once, tracked by "end_move_sea_3", and also sinks the "move_board" object over a longer
 * 10-second span.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// シナリオクラス
/// </summary>
public class MoveSea : Scenario
{
    public MoveSea()
    {
    }

    /// <summary>
    /// シナリオの実行 - カメラ位置指定
    /// </summary>
    public override void fire()
    {
        // Checked first, so once the sea has finished moving no parameter is read and no obstacle
        // is hidden.
        string before_move = GameSingleton.EventManager.getVar("move_sea_done");
        if (before_move == "on")
        {
            onComplete();
            return;
        }

        string id = param["id"];

        //エフェクト用クリップ
        EffectClip clip = new EffectClip();

        GameObject sea = GameSingleton.EventManager.getTargetGameObject("sea");
        // The parameter named "y" is applied to the sea's z axis below; float.Parse throws on text
        // that is not a number, and it runs before the obstacle is hidden.
        float sea_pos = float.Parse(param["y"]);
        float audio_len = 5f;
        GameObject obstacle = GameSingleton.EventManager.getTargetGameObject("sea_obstacle_" + id);
        // The obstacle is hidden before the id "3" check, so a repeated id "3" call still hides it
        // even though it then returns without animating.
        obstacle.SetActive(false);

        if (id == "3")
        {
            string sea_3_done = GameSingleton.EventManager.getVar("end_move_sea_3");
            if (sea_3_done == "on")
            {
                onComplete();
                return;
            }
            // audio_len is both the move time and the delay for the sound stop, so with id "3" the
            // sea move, the board move and the sound all last 10 seconds instead of 5.
            audio_len = 10f;
            //表面流木
            GameObject top_target = GameSingleton.EventManager.getTargetGameObject("move_board");

            clip.add(new
                EffectObject(new Dictionary<string, object>
                {
                {"action", "position"},
                {"time", audio_len},
                {"y", -40f},
                {"target_object", top_target}
                }));
            // Set while the clip is being built rather than when it ends, so a second id "3" call
            // returns at the check above even while the first animation is still playing.
            GameSingleton.EventManager.setVar("end_move_sea_3", "on");
        }
        if (id == "4")
        {
            // Set before the clip plays, so later calls with any id complete at once through the
            // check at the top.
            GameSingleton.EventManager.setVar("move_sea_done", "on");
        }


        clip.add(new
            EffectAudio(new Dictionary<string, object>
            {
                {"action", "play"},
                {"delay", 0f},
                {"volume", 1f},
                {"loop", true},
                {"clip", "move_sea"}
            }));
        clip.add(new
            EffectObject(new Dictionary<string, object>
            {
                {"action", "position"},
                {"time", audio_len},
                {"z", sea_pos},
                {"target_object", sea}
            }));
        // Here the stop entry carries the oncomplete keys, so the finish is tied to the sound
        // stopping after audio_len; this scenario never moves the camera.
        clip.add(new EffectAudio(new Dictionary<string, object>
            {
                {"action", "stop"},
                {"delay", audio_len},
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
    /// Runs on every path, including the early returns in fire that never start a clip. It restores
    /// camera follow, clears isNowEffect and turns off the screen effect, then calls the base
    /// handler.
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
