/*
 * Opens a two-part bridge. The camera moves to a target point, both halves rotate to z 0 together
 * while the stone-drag loop plays, and then the camera returns to the player and hands off to
 * finishScenario on the scene manager. The "BridgeObstacle" object is hidden as soon as fire runs,
 * not when the animation ends. Because GameObject.Find returns only active objects, that step
 * needs the obstacle to still be active when fire is called.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// シナリオクラス
/// </summary>
public class OpenBridge : Scenario
{
    public OpenBridge()
    {
    }

    /// <summary>
    /// シナリオの実行 - カメラ位置指定
    /// </summary>
    public override void fire()
    {
        //エフェクト用クリップ
        EffectClip clip = new EffectClip();

        GameObject obj = GameSingleton.EventManager.getTargetGameObject("bridge_camera_target");
        GameObject left_bridge = GameSingleton.EventManager.getTargetGameObject("bridge_1");
        GameObject right_bridge = GameSingleton.EventManager.getTargetGameObject("bridge_2");

        // The 2-second camera move is the reason every later entry starts at delay 2 or after.
        clip.add(new
            EffectCamera(new Dictionary<string, object>
            {
                {"action", "move"},
                {"time", 2f},
                {"target_object" , obj},
            }));

        // Both halves use delay 2 and time 5, so they turn side by side and finish together at 7.
        clip.add(new
            EffectObject(new Dictionary<string, object>
            {
                {"action", "rotate"},
                {"time", 5f},
                {"delay", 2f},
                {"z", 0f},
                {"target_object", left_bridge}
            }));

        clip.add(new
            EffectObject(new Dictionary<string, object>
            {
                {"action", "rotate"},
                {"time", 5f},
                {"delay", 2f},
                {"z", 0f},
                {"target_object", right_bridge}
            }));

        // The loop plays from 2 to 7, matching the span of the two rotations.
        clip.add(new
            EffectAudio(new Dictionary<string, object>
            {
                {"action", "play"},
                {"delay", 2f},
                {"volume", 1f},
                {"loop", true},
                {"clip", "stone_drag2"}
            }));

        clip.add(new EffectAudio(new Dictionary<string, object>
            {
                {"action", "stop"},
                {"delay", 7f}
            }));

        // Delay 7 equals the 2-second wait plus the 5-second rotation; only this entry carries the
        // oncomplete keys.
        clip.add(new
            EffectCamera(new Dictionary<string, object>
            {
                {"action", "move"},
                {"time", 1f},
                {"delay", 7f},
                {"target_object", GameObject.Find("Player")},
                {"oncomplete", "finishScenario"},
                {"oncompleteparams", this},
                {"oncompletetarget", GameSingleton.SceneManager.gameObject},
            }));

        //障害物をなくす
        GameObject.Find("BridgeObstacle").SetActive(false);
        // 画面効果ON
        GameSingleton.EffectManager.setEffectScreen(true);
        //エフェクトクリップを元に演出を行う
        GameSingleton.EffectManager.play(clip);
    }

    /// <summary>
    /// Restores camera follow, clears isNowEffect and turns the screen effect off before the base
    /// handler runs.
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
