/*
 * Gives global access to the managers, creating each one on first use. Plain managers are
 * constructed with new. SceneManager and EffectManager are fetched as components of the scene
 * object named SceneManager.
 */
using UnityEngine;

public class GameSingleton
{
	private static SceneManager sceneManager;
	private static EventManager eventManager;
	private static AudioManager audioManager;
	private static EffectManager effectManager;
	private static ItemManager itemManager;
	private static StatusManager statusManager;
	private static SaveManager saveManager;
	
	private GameSingleton()
	{}
 
	public static EventManager EventManager
	{
		get
		{
			if (eventManager == null)
				eventManager = new EventManager();
			return eventManager;
		}
	}
	
	public static AudioManager AudioManager
	{
		get
		{
			if (audioManager == null)
				audioManager = new AudioManager();
			return audioManager;
		}
	}
	
	public static SceneManager SceneManager
	{
		get
		{
			if (sceneManager == null) {
				// Unity's overloaded null check is true for a destroyed component, so after the
				// scene object is gone the next access searches again.
				sceneManager = GameObject.Find("SceneManager").GetComponent<SceneManager>();
			}
			return sceneManager;
		}
	}

	public static EffectManager EffectManager
	{
		get
		{
			if (effectManager == null)
			effectManager = GameObject.Find("SceneManager").GetComponent<EffectManager>();
			return effectManager;
		}
	}

	public static StatusManager StatusManager
	{
		get
		{
			if (statusManager == null)
				statusManager = new StatusManager();
			return statusManager;
		}
	}

	public static ItemManager ItemManager
	{
		get
		{
			if (itemManager == null) {
				itemManager = new ItemManager();
			}
			return itemManager;
		}
	}

	public static SaveManager SaveManager
	{
		get
		{
			if (saveManager == null) {
				saveManager = new SaveManager();
			}
			return saveManager;
		}
	}
}
