using SDK.Api;
using UnityEngine;
using Xunit;

// Engine and game keep static state: tests run one at a time, each from a clean scene.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class Scene {

	public Scene () {
		Host.Reset ();
		ConstantSdk.sdkControl = new SDKControl ();
		ConstantSdk.listMoreApp = null;
		BannerAdControl.shown = false;
		Type2Control.ObjLoadProfile = null;
	}

	// Runs frames until the given seconds have passed.
	public static void Run (float seconds) {
		for (float t = 0; t < seconds; t += 0.02f) {
			Host.Frame (0.02f);
		}
	}
}
