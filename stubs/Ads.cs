// Stand-ins for the ad services, which are not rebuilt: the nend banner SDK (NendAdBanner) and the
// game's Unity Ads integration (UnityAdsScript). No ad is shown; showAD hands the player the ad's
// reward at once, the hint contents.
using UnityEngine;

namespace NendUnityPlugin.AD
{
	public class NendAdBanner : MonoBehaviour
	{
		public void Show() { enabled = true; }
		public void Hide() { enabled = false; }
	}
}

public class UnityAdsScript : MonoBehaviour
{
	public void showAD() { GameSingleton.SceneManager.showHintContents(); }
}
