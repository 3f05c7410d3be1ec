/*
 * Fires every effect in an EffectClip. It also fades two full-screen overlay images in or out
 * together by tweening their alpha with iTween.
 */
using UnityEngine;
using System.Collections.Generic;	
using UnityEngine.UI;

public class EffectManager : MonoBehaviour
{
	private GameObject top_screen_obj;
	private GameObject bottom_screen_obj;

	// Use this for initialization
	void Start ()
	{
		top_screen_obj = GameObject.Find("CanvasEffect/top_image");
		bottom_screen_obj = GameObject.Find("CanvasEffect/bottom_image");
	}
	
	// Update is called once per frame
	void Update () { 
	}

	/// <summary>
	/// The effects fire in list order within this single call.
	/// </summary>
	public void play(EffectClip effectClip) {
			List<Effect>  effectList = effectClip.getEffectList();
    		
				foreach (Effect effect in effectList) {
						effect.fire();
				}
	}

	public void setEffectScreen(bool flag) {
		if(flag) {
			iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 1.00f, "onupdate","trans"));
		} else {
			// Fading out is skipped when the top image is already fully transparent. This check
			// also covers the bottom image, because trans always gives both images the same color.
			if(top_screen_obj.GetComponent<Image>().color.a == 0) {
				return;
			}
			iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 1.00f, "onupdate","trans"));
		}

	}

	/// <summary>
	/// iTween calls this method by name on each step of the ValueTo tween, passing an alpha between
	/// 0 and 1. The top image's whole color is copied to the bottom image, so both end up
	/// identical.
	/// </summary>
	public void trans(float value) {
		Color color = top_screen_obj.GetComponent<Image>().color;
		color.a = value;
		top_screen_obj.GetComponent<Image>().color = color;
		bottom_screen_obj.GetComponent<Image>().color = color;
	}
}
