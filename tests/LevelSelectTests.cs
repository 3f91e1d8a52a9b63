/*
 * Builds the level-select scene, runs frames and calls its button handlers. It then checks sounds,
 * the banner flag, saved progress and which buttons, clocks, pages and popups are shown.
 */
using System.Linq;
using SDK.Api;
using UnityEngine;
using Xunit;

public class LevelSelectTests : Scene {

	static AudioSource Sound (string name) {
		return AudioControl.Instance.sounds.First (s => s.gameObject.name == name);
	}

	/// <summary>
	/// One digit per object, 1 when active in the hierarchy, so "1001" reads shown, hidden, hidden,
	/// shown.
	/// </summary>
	static string Shown (params GameObject[] objs) {
		return string.Concat (objs.Select (o => o.activeInHierarchy ? 1 : 0));
	}

	[Theory]
	[InlineData (0, 1)]
	[InlineData (3, 3)]
	public void StartPlaysMenuMusicHidesBannerAndUnlocksSavedLevels (int saved, int unlocked) {
		if (saved > 0) {
			PlayerPrefs.SetInt ("saveLevel", saved);
		}
		buttonStartGame select = Scenes.LevelSelect ();
		Sound ("game").Play ();
		BannerAdControl.shown = true;
		Host.Frame (0.02f);
		Assert.False (Sound ("game").isPlaying);
		Assert.True (Sound ("menu").isPlaying);
		Assert.False (BannerAdControl.shown);
		Assert.Equal (unlocked, PlayerPrefs.GetInt ("saveLevel"));
		Assert.Equal (unlocked, select.btnLevel.Count (b => b.activeInHierarchy));
		// The last unlocked level shows its button and hides its clock, and the next level does
		// the reverse. With nothing saved, one level is unlocked and saveLevel is expected to be
		// written as 1.
		Assert.Equal ("1001", Shown (select.btnLevel [unlocked - 1], select.clock [unlocked - 1], select.btnLevel [unlocked], select.clock [unlocked]));
	}

	[Fact]
	public void ButtonsOpenPopupsAndPageThroughLevels () {
		buttonStartGame select = Scenes.LevelSelect ();
		Host.Frame (0.02f);
		select.btnPlay ();
		Assert.True (select.popSelectLv.activeInHierarchy);
		Assert.True (Sound ("click1").isPlaying);
		select.btnBack ();
		Assert.False (select.popSelectLv.activeInHierarchy);
		// Each check follows a frame, so a page change may come in Update. The digits are next,
		// preview and the three level pages.
		void Page (string shown) {
			Host.Frame (0.02f);
			Assert.Equal (shown, Shown (select.btnNext, select.btnPreview, select.lv1to10, select.lv11to20, select.lv21to30));
		}
		Page ("10100");
		select.btnNextLV ();
		Page ("11010");
		select.btnNextLV ();
		Page ("01001");
		select.btnPreviewLV ();
		Page ("11010");
		select.commingSoon ();
		Assert.True (select.popCommingSoon.activeInHierarchy);
		select.btnX ();
		Assert.False (select.popCommingSoon.activeInHierarchy);
		select.Rate ();
		Assert.True (select.popRAte.activeInHierarchy);
	}

	[Fact]
	public void HeldBackClosesPopupOnlyAndALaterPressQuits () {
		buttonStartGame select = Scenes.LevelSelect ();
		Host.Frame (0.02f);
		select.btnPlay ();
		// Key-down is cleared after each frame, so only the first frame of the held key sees a
		// press. A second press after release is expected to quit.
		Host.Press (KeyCode.Escape);
		Run (0.1f);
		Assert.False (select.popSelectLv.activeInHierarchy);
		Assert.False (Application.quit);
		Host.Release (KeyCode.Escape);
		Host.Frame (0.02f);
		Host.Press (KeyCode.Escape);
		Host.Frame (0.02f);
		Assert.True (Application.quit);
	}
}
