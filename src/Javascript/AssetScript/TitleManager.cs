/*
 * Drives the title screen. Awake loads save data; Start picks the BGM and title sprite by whether
 * "stage_18" is cleared and runs a 2-second fade-in from black. Clicks are ignored until the
 * fade-in finishes. The first click after that plays the start sound and fades to black over 3
 * seconds, then loads stage_select. GameInitialize plays the same sound and deletes the settings
 * file under persistentDataPath.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class TitleManager : MonoBehaviour {
	
	private bool start_ready=false;
	private float time=0;

	private UnityEngine.UI.Image image;
	private UnityEngine.UI.Image titleImage;//replace title image
	private float fadetime=2f;//画面のフェードイン・フェードアウトの秒数

  	void Awake ()
	{
			GameSingleton.SaveManager.load ();
  	}

	// Use this for initialization
	void Start () {
	
		Debug.Log ("Start Game");
		image = GameObject.Find ("FlashImage").GetComponent<Image>();    
		titleImage = GameObject.Find ("TitleImage").GetComponent<Image>();    
		
		string filename = "Bgm/title";
		
		// The cleared state of "stage_18" selects both the "Bgm/fune" track and the title_clear
		// sprite instead of the defaults.
		StageInfo stage = GameSingleton.SaveManager.getStageInfo("stage_18");
		
		//ゲームクリア済みの状態
		if (stage.isClear){
			filename = "Bgm/fune";

			Sprite  newTexture = Resources.Load<Sprite>("Image/ui/title_clear");  
			titleImage.sprite = newTexture;
		}
		
		
		AudioSource sound = GameObject.Find ("BgmTitle").GetComponent<AudioSource> ();
		AudioClip audioClip = Resources.Load( filename , typeof(AudioClip) ) as AudioClip;
		
		sound.clip = audioClip;
		sound.Play ();  
		StartCoroutine ("Fadein");
		
		
	}
	
	// Update is called once per frame
	void Update () {
		// start_ready is cleared before GameStart, so further clicks during the fade-out cannot
		// start a second fade or load.
		if (Input.GetMouseButtonDown (0) && start_ready==true) {
			start_ready=false;
			GameStart ();
		}
	}
	
	
	IEnumerator Fadein( ) {
		image.enabled = true;
		
		float fadeAlpha = 1f;
		float interval = fadetime;
		float time = 0f;
		
		// Alpha goes from 1 to 0 over fadetime; at 0.02 s per frame that is about 100 frames. The
		// loop can stop just short of alpha 0, which is why the image is disabled afterwards.
		while (time <= interval) {
			fadeAlpha = Mathf.Lerp(1f, 0f, (time/interval));
			image.color = new Color(0, 0, 0, fadeAlpha);
			
			time+=Time.deltaTime;
			
			yield return 0;
		}
		// Clicks are accepted only from here on, and the overlay is disabled and reset to opaque
		// black for FadeOutToGame.
		start_ready=true;
		image.enabled = false;
		image.color=Color.black;
	}
	
	IEnumerator FadeOutToGame( ) {
		image.enabled = true;
		
		float fadeAlpha = 0f;
		// The fade-out takes fadetime plus one second, 3 s with the default, before the scene
		// changes.
		float interval = fadetime+1f;
		float time = 0f;
		
		while (time <= interval) {
			fadeAlpha = Mathf.Lerp(0f, 1f, (time/interval));
			image.color = new Color(0, 0, 0, fadeAlpha);
			
			time+=Time.deltaTime;
			
			yield return 0;
		}
		
		Application.LoadLevel ("stage_select");
	}
	
	
	public void GameStart ()
	{
		AudioSource startSound = GameObject.Find ("SoundStart").GetComponent<AudioSource>();
		startSound.Play();
		StartCoroutine ("FadeOutToGame");
	}
	public void GameInitialize ()
	{
				AudioSource startSound = GameObject.Find ("SoundStart").GetComponent<AudioSource>();
		startSound.Play();
		//settingセーブデータを初期化してしまう
		string filePath = Application.persistentDataPath + "/Tactics/setting.dat";
	   	Debug.Log (filePath);
	
	    // The file at persistentDataPath + "/Tactics/setting.dat" is deleted only if it exists;
	    // nothing else is reset here.
	    if(System.IO.File.Exists(filePath))
	    {
		Debug.Log (filePath);
	    System.IO.File.Delete(filePath);
	    }
	  
	}
}
