/*
 * Builds the menu scene and checks its Start, Back-key and Play behaviour against the recorded SDK
 * flags, the time scale and the levels loaded.
 */
using SDK.Api;
using UnityEngine;
using Xunit;

public class MenuTests : Scene {

	[Fact]
	public void StartRestoresSpeedAndShowsBanner () {
		Time.timeScale = 0;
		Scenes.Menu ();
		Host.Frame (0.02f);
		Assert.Equal (1, Time.timeScale);
		Assert.True (BannerAdControl.shown);
		Assert.Equal (2, BannerAdControl.position);
	}

	[Theory]
	[InlineData (true, true)]
	[InlineData (false, true)]
	[InlineData (false, false)]
	public void BackShowsExitAdElsePromoPanelElseQuits (bool exitAd, bool panel) {
		ConstantSdk.sdkControl.exitAdsLoaded = exitAd;
		MenuDemoControl menu = Scenes.Menu ();
		if (!panel) {
			menu.MoreGameQuit = null;
		}
		Host.Frame (0.02f);
		Host.Press (KeyCode.Escape);
		Host.Frame (0.02f);
		Assert.Equal (exitAd, ConstantSdk.sdkControl.exitAdsShown);
		Assert.Equal (!exitAd, ConstantSdk.sdkControl.toast != null);
		// The panel && guard avoids reading a panel set to null. Without a panel, no exit ad is
		// expected to mean quitting.
		Assert.Equal (!exitAd && panel, panel && menu.MoreGameQuit.activeInHierarchy);
		Assert.Equal (!exitAd && !panel, Application.quit);
	}

	[Fact]
	public void PlayWithoutLoadingScreenLoadsAtOnce () {
		MenuDemoControl menu = Scenes.Menu ();
		menu._loading = null;
		Host.Frame (0.02f);
		menu.Play ();
		Assert.False (BannerAdControl.shown);
		Assert.Equal (new [] { "LevelSelect" }, Application.levels);
	}

	[Fact]
	public void LoadingScreenPausesMenuAndLoadsOnceAfterFiveUnscaledSeconds () {
		MenuDemoControl menu = Scenes.Menu ();
		Host.Frame (0.02f);
		menu.Play ();
		Assert.True (menu._loading.gameObject.activeInHierarchy);
		Assert.Equal (0, Time.timeScale);
		// With the time scale at 0 the scaled clock stands still, so the wait must count unscaled
		// time. 4.9 s is short of five seconds and 5.9 s is past it.
		Run (4.9f);
		Assert.Empty (Application.levels);
		Run (1);
		Assert.Equal (new [] { "LevelSelect" }, Application.levels);
	}
}
