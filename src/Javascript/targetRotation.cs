/*
 * Draws an IMGUI panel for previewing a character. Three buttons start a left rotation, stop it,
 * or start a right rotation of rotTarget, and a column of buttons cross-fades aniTarget's legacy
 * Animation to a named clip set to loop. Update quits on Escape, and while isRot holds,
 * kTargetRotation turns the target about world up by speed degrees per second, with the sign
 * chosen by isLeft.
 */
using UnityEngine;

public class TargetRotation : MonoBehaviour
{
    public GameObject rotTarget;
    public GameObject aniTarget;

    bool isRot;
    bool isLeft;
    /// <summary>
    /// Rotation rate in degrees per second, scaled by Time.deltaTime in kTargetRotation.
    /// </summary>
    float speed = 100f;

    // Use this for initialization
    void Start()
    {
    }

    
    // GUI関数.
    void OnGUI()
    {
        // Rotation.
        GUI.Label(new Rect(20, 10, 200, 50), "-  Rotation Chrarcter");

        // The outer buttons set both the running flag and the direction; Stop clears only isRot,
        // so the last direction is kept.
        if (GUI.Button(new Rect(20, 40, 50, 30), " << "))
        {
            isRot = true;
            isLeft = true;
        }
        if (GUI.Button(new Rect(90, 40, 50, 30), "Stop"))
        {
            isRot = false;
        }
        if (GUI.Button(new Rect(160, 40, 50, 30), " >> "))
        {
            isRot = true;
            isLeft = false;
        }
        

        
        
        // Animation.
        int s = 100; int w = 30;
        // s is the y of the next button and w is its height. Each later button uses s += w, so the
        // buttons stack 30 pixels apart: Idle at 100, Idle02 at 130, and so on down to Down at
        // 340.
        string anim = "Ani";
        GUI.Label(new Rect(20, 80, 200, 50), "-  Animations");
        
        anim = "Idle";
        if (GUI.Button(new Rect(20, s, 100, w), anim))
        {
            // Every clip, Jump and Attack included, is set to loop before CrossFade blends to it.
            // Each name must exist as a clip on aniTarget's Animation.
            aniTarget.animation.wrapMode =  WrapMode.Loop;
            aniTarget.animation.CrossFade(anim);
        }

        anim = "Idle02";
        if (GUI.Button(new Rect(20, s += w, 100, w), anim))
        {
            aniTarget.animation.wrapMode =  WrapMode.Loop;
            aniTarget.animation.CrossFade(anim);
        }

        anim = "Walk";
        if (GUI.Button(new Rect(20, s += w, 100, w), anim))
        {
            aniTarget.animation.wrapMode =  WrapMode.Loop;
            aniTarget.animation.CrossFade(anim);
        }
        
        anim = "Run";
        if (GUI.Button(new Rect(20, s += w, 100, w), anim))
        {
            aniTarget.animation.wrapMode =  WrapMode.Loop;
            aniTarget.animation.CrossFade(anim);
        }

        anim = "Jump";
        if (GUI.Button(new Rect(20, s += w, 100, w), anim))
        {
            aniTarget.animation.wrapMode =  WrapMode.Loop;
            aniTarget.animation.CrossFade(anim);
        }

        anim = "Attack";
        if (GUI.Button(new Rect(20, s += w, 100, w), anim))
        {
            aniTarget.animation.wrapMode =  WrapMode.Loop;
            aniTarget.animation.CrossFade(anim);
        }

        anim = "Skill";
        if (GUI.Button(new Rect(20, s += w, 100, w), anim))
        {
            aniTarget.animation.wrapMode =  WrapMode.Loop;
            aniTarget.animation.CrossFade(anim);
        }

        anim = "Attacked";
        if (GUI.Button(new Rect(20, s += w, 100, w), anim))
        {
            aniTarget.animation.wrapMode =  WrapMode.Loop;
            aniTarget.animation.CrossFade(anim);
        }

        anim = "Down";
        if (GUI.Button(new Rect(20, s += w, 100, w), anim))
        {
            aniTarget.animation.wrapMode =  WrapMode.Loop;
            aniTarget.animation.CrossFade(anim);
        }

    }

    // Update is called once per frame
    void Update()
    {

        // キーボード入力でアプリケーションを終了させます.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Application.Quit has no effect inside the editor, only in a built player.
            Application.Quit();
        }

        // キャラクターを回転させます.
        if (isRot)
        {
            kTargetRotation();
        }

    }


    // キャラクターを回転させます.
    private void kTargetRotation()
    {
        // 現在の回転値を取得.
        float nowRotY = rotTarget.transform.rotation.eulerAngles.y;

        // 左に回転.
        if (isLeft)
        {
            // The rotation is rebuilt from the y Euler angle alone, so any x or z tilt of
            // rotTarget is dropped. At 60 fps, a left turn adds about 1.67 degrees per frame.
            rotTarget.transform.rotation = Quaternion.AngleAxis(nowRotY + (Time.deltaTime * speed), Vector3.up);
        }
        // 右に回転.
        else
        {
            rotTarget.transform.rotation = Quaternion.AngleAxis(nowRotY + (Time.deltaTime * -speed), Vector3.up);
        }
    }
}
