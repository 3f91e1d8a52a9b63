/*
 * Menu controller. It shows a banner at start and answers Escape with an exit ad, or else with a
 * quit panel or a quit. Play loads NextScenes directly, or hands it to a loading screen and pauses
 * time.
 */
using UnityEngine;

public class MenuDemoControl : MonoBehaviour {

	public string NextScenes;
	public LoadingScenesControll _loading;

	SDK.Api.BannerAdControl bannerAd;
	public GameObject MoreGameQuit;


	void Start(){
		Time.timeScale = 1;
        bannerAd = new SDK.Api.BannerAdControl();
        bannerAd.showBanner(2);
    }

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
            if (ConstantSdk.sdkControl.isExitAdsLoad()) {
                ConstantSdk.sdkControl.showExitAds();
			} else {
                ConstantSdk.sdkControl.showTest("Khong load dc exit ads");
                if (MoreGameQuit != null) {
					MoreGameQuit.SetActive (true);
				} else {
					Application.Quit ();
				}
			}
		}
	}

	
	public void Play(){
		bannerAd.hideBanner ();
		if (_loading == null) {
			Application.LoadLevel (NextScenes);
		} else {
			_loading.NextScenes = NextScenes;
			_loading.gameObject.SetActive (true);
			// Pausing does not stall the loading screen, which counts with unscaled time.
			Time.timeScale = 0;
		}
	}
}
