/*
 * Ordered container of Effects; getEffectList returns the live list, so changes to it change the
 * clip.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectClip {
	private List<Effect> listEffect = new List<Effect>();
	public EffectClip(){

	}

	public void add(Effect effect){
		listEffect.Add(effect);
	}

	public List<Effect> getEffectList(){
		return listEffect;
	}
}
