/*
 * Toggles an assigned dialog; oepnBridge closes it, sets the shared isNowEffect flag, then fires a
 * new OpenBridge scenario with empty parameters and this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class BridgeGirl : MonoBehaviour
{
	//会話ダイアログ
	public GameObject dialog;

	public void showTalkDialog()
	{
		dialog.SetActive(true);
	}

	public void closeDialog()
	{
		dialog.SetActive(false);
	}

	public void oepnBridge()
	{
		dialog.SetActive(false);

		Scenario openBridge = new OpenBridge();
		GameSingleton.StatusManager.isNowEffect = true;
		openBridge.setParam(new Dictionary<string, string>());
		openBridge.setGameObject(gameObject);
		openBridge.fire();
	}
}
