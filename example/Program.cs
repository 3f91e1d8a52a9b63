// The start. It does the host's part: builds the menu and level-select scenes as their scene files
// would, runs frames, presses Back, clicks Play, waits out the loading screen, opens the level popup
// and prints what happened.
using System;
using System.Linq;
using SDK.Api;
using UnityEngine;

buttonStartGame select = null;
// Application.LoadLevel calls this with the level's name. Any name builds the level-select scene,
// and filling select is what ends the wait loop below.
Host.build = name => select = Scenes.LevelSelect ();
MenuDemoControl menu = Scenes.Menu ();
Host.Frame (0.02f);
Console.WriteLine ("menu: banner shown " + BannerAdControl.shown + " at position " + BannerAdControl.position);

// Press marks Escape as both held and newly down. The frame clears the down mark, so the menu sees
// exactly one press, and the key is released afterwards.
Host.Press (KeyCode.Escape);
Host.Frame (0.02f);
Host.Release (KeyCode.Escape);
Console.WriteLine ("back: toast \"" + ConstantSdk.sdkControl.toast + "\", promo quit panel open " + menu.MoreGameQuit.activeInHierarchy);

menu.Play ();
Console.WriteLine ("play: banner shown " + BannerAdControl.shown + ", loading screen open " + menu._loading.gameObject.activeInHierarchy + ", time scale " + Time.timeScale);
int frames = 0;
// Frames run until the load builds the next scene. The scene is built inside the frame that asks
// for it, so the loop stops on that frame.
while (select == null) {
	Host.Frame (0.02f);
	frames++;
}
// One more frame so that the new scene's scripts get their Start call.
Host.Frame (0.02f);
// frames counts 0.02 s steps of unscaled time, so the product is roughly the seconds the loading
// screen took.
Console.WriteLine ("loaded " + Application.levels [0] + " after " + frames * 0.02f + " s");
Console.WriteLine ("level select: sounds playing " + string.Join (", ", AudioControl.Instance.sounds.Where (s => s.isPlaying).Select (s => s.gameObject.name)) + ", levels unlocked " + select.btnLevel.Count (b => b.activeInHierarchy));

select.btnPlay ();
Console.WriteLine ("play: level popup open " + select.popSelectLv.activeInHierarchy);

// The objects that the two scenes hold.
public static class Scenes {

	/// <summary>
	/// AddComponent runs Awake and OnEnable at once, before the fields below are filled. Scripts
	/// can therefore rely on these fields only from Start, which the first Frame calls.
	/// </summary>
	public static MenuDemoControl Menu () {
		MenuDemoControl menu = new GameObject ("Menu").AddComponent<MenuDemoControl> ();
		menu.NextScenes = "LevelSelect";
		menu._loading = new GameObject ("Loading").AddComponent<LoadingScenesControll> ();
		menu._loading.gameObject.SetActive (false);
		menu.MoreGameQuit = Hidden ("MoreGameQuit");
		return menu;
	}

	public static buttonStartGame LevelSelect () {
		AudioControl audio = new GameObject ("Audio").AddComponent<AudioControl> ();
		audio.sounds = new [] { "menu", "game", "click1" }.Select (n => new GameObject (n).AddComponent<AudioSource> ()).ToArray ();
		buttonStartGame select = new GameObject ("LevelSelect").AddComponent<buttonStartGame> ();
		select.popSelectLv = Hidden ("popSelectLv");
		select.popCommingSoon = Hidden ("popCommingSoon");
		select.popRAte = Hidden ("popRAte");
		select.btnNext = new GameObject ("btnNext");
		select.btnPreview = new GameObject ("btnPreview");
		select.lv1to10 = new GameObject ("lv1to10");
		select.lv11to20 = new GameObject ("lv11to20");
		select.lv21to30 = new GameObject ("lv21to30");
		select.btnLevel = Enumerable.Range (1, 30).Select (i => new GameObject ("level" + i)).ToArray ();
		select.clock = Enumerable.Range (1, 30).Select (i => new GameObject ("clock" + i)).ToArray ();
		return select;
	}

	static GameObject Hidden (string name) {
		GameObject _obj = new GameObject (name);
		_obj.SetActive (false);
		return _obj;
	}
}
