/*
 * Level-select menu. Start switches the music, creates saveLevel on the first run and shows a
 * button for each unlocked level, with a lock for the rest. It then hides the banner. Update maps
 * index, as pages 1 to 3, onto one group of ten levels and its arrow buttons. Escape closes the
 * level popup, or quits if the popup is closed.
 */
using UnityEngine;
using SDK.Api;

public class buttonStartGame : MonoBehaviour {

	public GameObject popSelectLv;
	public GameObject popCommingSoon;
	public GameObject btnNext;
	public GameObject btnPreview;
	public GameObject popRAte;
	public GameObject	lv1to10;
	public GameObject	lv11to20;
	public GameObject	lv21to30;
	public GameObject[] btnLevel;
	public GameObject[] clock;
	private int index;
	public BannerAdControl banner;
	// Use this for initialization
	void Start () {
		AudioControl.Instance.StopSound ("game");
		AudioControl.Instance.OpenSound ("menu");
		Time.timeScale = 1;
		index = 1;
		// On the first run only level 1 is unlocked, so button 0 always shows.
		if (!PlayerPrefs.HasKey ("saveLevel")) {
			PlayerPrefs.SetInt ("saveLevel" , 1);
			PlayerPrefs.Save ();
		}
		// clock and btnLevel are parallel arrays, so clock needs at least as many entries as
		// btnLevel.
		for (int i = 0; i < btnLevel.Length; i++) {
			// saveLevel counts from 1. With saveLevel 3, buttons 0 to 2 show and the rest stay
			// locked.
			if (i < PlayerPrefs.GetInt ("saveLevel")) {
				clock [i].SetActive (false);
				btnLevel [i].SetActive (true);
			} else {
				clock [i].SetActive (true);
				btnLevel [i].SetActive (false);
			}
		}

		banner = new BannerAdControl ();
		banner.hideBanner ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (popSelectLv.activeInHierarchy) {
				popSelectLv.SetActive (false);
			} else {
				Application.Quit ();	
			}
		}
		// A value outside 1 to 3 matches no branch and leaves the previous page showing.
		if (index == 1) {
			btnNext.SetActive (true);
			btnPreview.SetActive (false);
			lv1to10.SetActive (true);
			lv11to20.SetActive (false);
			lv21to30.SetActive (false);
		}
		if (index == 2) {
			btnNext.SetActive (true);
			btnPreview.SetActive (true);
			lv1to10.SetActive (false);
			lv11to20.SetActive (true);
			lv21to30.SetActive (false);
		}
		if (index == 3) {
			btnNext.SetActive (false);
			btnPreview.SetActive (true);
			lv1to10.SetActive (false);
			lv11to20.SetActive (false);
			lv21to30.SetActive (true);
		}
	}

	public void btnPlay(){
		AudioControl.Instance.OpenSound ("click1");
		popSelectLv.SetActive (true);
	}

	public void btnBack(){
		AudioControl.Instance.OpenSound ("click1");
		popSelectLv.SetActive (false);
	}
	public void btnX(){
		AudioControl.Instance.OpenSound ("click1");
		popCommingSoon.SetActive (false);
	}
	public void btnNextLV(){
		AudioControl.Instance.OpenSound ("click1");
		// There is no bound check here. Range is kept only because btnNext is hidden on page 3 and
		// btnPreview on page 1.
		index++;
	}

	public void btnPreviewLV(){
		AudioControl.Instance.OpenSound ("click1");
		index--;
	}

	public void commingSoon(){
		popCommingSoon.SetActive (true);
	}
	public void Rate(){
		popRAte.SetActive (true);
	}
}
