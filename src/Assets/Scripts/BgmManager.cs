/*
 * Plays a looping clip loaded from Resources at Bgm/ plus the name on this object's AudioSource;
 * stop halts it, stop_loop lets it finish.
 */
using UnityEngine;

public class BgmManager : MonoBehaviour {

	public void play(string name) {
		AudioSource audioSource = gameObject.GetComponent<AudioSource>();
		audioSource.clip = Resources.Load("Bgm/" + name, typeof(AudioClip)) as AudioClip;
		audioSource.loop = true;
		audioSource.Play();
	}

	public void stop() {
		gameObject.GetComponent<AudioSource>().Stop();
	}

	//今の曲を最後まで流して終わる
	public void stop_loop() {
		gameObject.GetComponent<AudioSource>().loop = false;
	}
}
