/*
 * Base for effects: subclasses implement fire and may override delayFire.
 */
using UnityEngine;

public abstract class Effect
{
	public abstract void fire();
	

	protected Effect()	{
		
	}

	public virtual void delayFire(){
	}

}
