/*
 * Plays a rewarded video ad on request and, when the viewer watches it to the end, credits moves
 * through MoveManager; one scene-wide instance is exposed so UI buttons can call it.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AdManager : MonoBehaviour {

	
	public static AdManager instance;

	private string adID_iOS = "rewardedVideo";
	private string adID_Android = "rewardedVideo";

	private string adID = "unexpected platform";

	void Awake() {

		if (!instance){
			instance = this;
		}
		else {
			Debug.LogError("Multiple admanagers in the scene");
		}

		adID = adID_Android;
	}



    public void watchVideoForMoves() {

		if (Advertisement.IsReady()) {

			
			ShowOptions opt = new ShowOptions();
			opt.resultCallback = handleAdResult;


            Advertisement.Show(adID, opt);
		}
    }


	void handleAdResult(ShowResult result) {
		
		// Skipped or failed results fall through the switch and grant nothing.
		switch (result) {
				case ShowResult.Finished:
					MoveManager.watchedAd();
				break;
		}
	}



}
