/*
 * Abstract component whose subclasses each supply their own clickSurface action.
 */
using UnityEngine;

public abstract class Surface : MonoBehaviour {

	public abstract void clickSurface();

}
