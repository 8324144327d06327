/*
 * Wraps two Unity Ads placements. ShowVideoAd plays "video" with no callback, while ShowRewardedAd
 * plays "rewardedVideo" and passes the outcome to GameControll.GetCrystal, with true only when the
 * ad finished. Either call does nothing when its placement isn't ready, and each Awake overwrites
 * Instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour {
	public static AdManager Instance;

    void Awake() {
        Instance = this;
    }

	/// <summary>
	/// Needs an active object tagged GameController with a GameControll, found again on every
	/// result. Skipped and Failed are handled the same way.
	/// </summary>
	void HandleAdResult(ShowResult result) {
		switch(result) {
			case ShowResult.Finished: {
				GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControll>().GetCrystal(true);
				break;
			}
			case ShowResult.Skipped: {
				GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControll>().GetCrystal(false);
				break;
			}
			case ShowResult.Failed: {
				GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControll>().GetCrystal(false);
				break;
			}
		}
	}

	public void ShowVideoAd() {
		if(Advertisement.IsReady("video")) { // Ad Simples
			Advertisement.Show("video");
		}
	}

	public void ShowRewardedAd() {
		if(Advertisement.IsReady("rewardedVideo")) { // Propaganda 
			var options = new ShowOptions {
				resultCallback = HandleAdResult
			};
			Advertisement.Show("rewardedVideo", options);
		}
	}
}
