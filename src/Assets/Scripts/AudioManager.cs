/*
 * Loads sound clips from the Resources folder under Sound/ on first use and caches them by name.
 * It plays them through the AudioSource reached via GameSingleton.SceneManager, either as a
 * one-shot or as that source's looping clip, which stop later halts.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager {
	int currentComponentIndex = -1;

	/// <summary>
	/// Holds each clip under the name passed to set or play. A missing resource is stored as null.
	/// </summary>
	Dictionary<string, AudioClip> dicSound = new Dictionary<string, AudioClip>();


	public AudioManager() {
	}
	
	public void set(string resource_name) {
		string filepath = "Sound/" + resource_name;
		AudioClip aClip  = Resources.Load(filepath, typeof(AudioClip)) as AudioClip;
		dicSound[resource_name] = aClip;
	}

	public void play(string resouce_name, float volume = 0.5f, bool loop = false) {
		if(!dicSound.ContainsKey(resouce_name)) {
			set(resouce_name);
		}
		// The volume is set on the shared source before either branch, so it also affects sound
		// already playing on it.
		GameSingleton.SceneManager.audio.volume = volume;
		if(loop == false) {
			GameSingleton.SceneManager.audio.PlayOneShot(dicSound[resouce_name]);
		} else {
			AudioSource audioSource = GameSingleton.SceneManager.gameObject.GetComponent<AudioSource>() ;
			audioSource.clip = dicSound[resouce_name];
			audioSource.Play();
		}
	}

	public void stop() {
		AudioSource audioSource = GameSingleton.SceneManager.gameObject.GetComponent<AudioSource>() ;
		audioSource.Stop();
	}

	/// <summary>
	/// The name must already be cached by set or play, or the dictionary lookup throws before Stop
	/// is reached.
	/// </summary>
	public void stop(string resouce_name) {
		AudioSource audioSource = GameSingleton.SceneManager.gameObject.GetComponent<AudioSource>() ;
		audioSource.clip = dicSound[resouce_name];
		audioSource.Stop();
	}

}
