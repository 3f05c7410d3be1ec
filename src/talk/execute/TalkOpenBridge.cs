/*
 * Handles the bridge talk. Unless "action" is "exit", fire asks BridgeGirl to show its talk
 * dialog. Either way, it then completes immediately, restoring camera following and the status
 * flag and closing the effect screen.
 */
using UnityEngine;

public class TalkOpenBridge : Scenario
{

	public TalkOpenBridge()
	{
	}

	public override void fire()
	{
		string action = param ["action"];

		if (action == "exit") {
			onComplete ();
			return;
		}
		GameObject obj = GameObject.Find ("BridgeGirl");
		// Completion does not wait for the dialog to close; onComplete runs right after it is
		// shown.
		obj.GetComponent<BridgeGirl> ().showTalkDialog ();

		onComplete ();

	}

	public override void onComplete()
	{
		GameObject.Find ("MainCamera").GetComponent<MainCamera>().followPlayer = true;
		GameSingleton.StatusManager.isNowEffect = false;
		GameSingleton.EffectManager.setEffectScreen (false);
		base.onComplete ();
	}

}
