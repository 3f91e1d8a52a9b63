/*
 * Tests the promo panels. Each panel's prefab and icons are built here, and server icons are
 * written as temporary files that hold only an image header. The tests then run frames and check
 * layout, sprite sizes and the URLs opened. Icon sizes are read back from the header, so a width
 * or height in an assertion traces back to the Png call that wrote it.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SDK.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PromoTests : Scene {

	// An icon as the ad server would list it: a file:// URL of a PNG header of that size.
	static string Png (int width, int height) {
		byte[] png = new byte [24];
		new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82 }.CopyTo (png, 0);
		BinaryPrimitives.WriteInt32BigEndian (png.AsSpan (16), width);
		BinaryPrimitives.WriteInt32BigEndian (png.AsSpan (20), height);
		// Each call leaves a temp file; only the Type2 fetch test deletes its own.
		string path = Path.GetTempFileName ();
		File.WriteAllBytes (path, png);
		return new Uri (path).AbsoluteUri;
	}

	static GameObject Prefab () {
		GameObject obj = new GameObject ("item");
		itemMoreGame item = obj.AddComponent<itemMoreGame> ();
		item._img = obj.AddComponent<Image> ();
		item._rect = (RectTransform)obj.transform;
		// The prefab's size (1, 2) shows whether a panel overwrote it.
		item._rect.sizeDelta = new Vector2 (1, 2);
		item._ani = obj.AddComponent<Animator> ();
		return obj;
	}

	static itemMoreGame[] Items (Transform parent) {
		// Scene order is creation order, so items come back in the order the panel made them.
		return Host.scene.Where (g => g.transform.parent == parent).Select (g => g.GetComponent<itemMoreGame> ()).ToArray ();
	}

	static void Check (itemMoreGame item, string package, float x, float y) {
		Assert.Equal (new Vector3 (x, y, 0), item.transform.localPosition);
		item.ClickMe ();
		Assert.Equal ("https://play.google.com/store/apps/details?id=" + package, Application.openedURL);
	}

	static Image Button () {
		GameObject obj = new GameObject ("button");
		obj.AddComponent<Button> ();
		return obj.AddComponent<Image> ();
	}

	static Image[] MoreGame () {
		moreGame more = new GameObject ("MoreGame").AddComponent<moreGame> ();
		more.btn_mg1 = Button ();
		more.btn_mg2 = Button ();
		more.btn_mg3 = Button ();
		return new [] { more.btn_mg1, more.btn_mg2, more.btn_mg3 };
	}

	[Fact]
	public void MoreGameShowsServerIconsAndOpensTheirLinks () {
		// Icons of 1 by 2, 2 by 4 and 3 by 6 let each button's sprite be matched to its entry.
		ConstantSdk.listMoreApp = Enumerable.Range (1, 3).Select (i => new MoreApp { icon = Png (i, 2 * i), url = "https://example.org/" + i }).ToList ();
		Image[] buttons = MoreGame ();
		Run (0.04f);
		for (int i = 0; i < 3; i++) {
			Assert.Equal ((i + 1, 2 * i + 2), (buttons [i].sprite.texture.width, buttons [i].sprite.texture.height));
			buttons [i].GetComponent<Button> ().onClick.Invoke ();
			Assert.Equal (ConstantSdk.listMoreApp [i].url, Application.openedURL);
		}
	}

	[Fact]
	public void MoreGameOpensFixedStorePagesUnderThreeEntries () {
		// With fewer than three entries no icon is expected, and each button opens a fixed page
		// instead.
		ConstantSdk.listMoreApp = new List<MoreApp> { new MoreApp (), new MoreApp () };
		Image[] buttons = MoreGame ();
		Run (0.04f);
		string[] pages = { "one", "two", "three" };
		for (int i = 0; i < 3; i++) {
			Assert.Null (buttons [i].sprite);
			buttons [i].GetComponent<Button> ().onClick.Invoke ();
			Assert.EndsWith ("moregame." + pages [i], Application.openedURL);
		}
	}

	[Fact]
	public void Type1StacksProfilesInItsContent () {
		Type1Control panel = new GameObject ("Type1").AddComponent<Type1Control> ();
		panel._rect = (RectTransform)panel.transform;
		panel._rectContent = (RectTransform)new GameObject ("Content").transform;
		panel.SizeScrollView = new Vector2 (400, 800);
		panel.sizeObj = new Vector2 (200, 200);
		panel.distanceObj = new Vector2 (0, 20);
		panel.ObjProfile = new [] { "a", "b", "c" }.Select (p => new Obj { _package = p, _sprite = new Sprite () }).ToArray ();
		panel.ObjMore = Prefab ();
		Host.Frame (0.02f);
		// Consecutive items are expected 220 apart in y: the item height 200 plus the gap 20.
		Assert.Equal (new Vector2 (0, 740), panel._rectContent.sizeDelta);
		itemMoreGame[] items = Items (panel._rectContent);
		for (int i = 0; i < 3; i++) {
			Assert.Same (panel.ObjProfile [i]._sprite, items [i]._img.sprite);
			Check (items [i], panel.ObjProfile [i]._package, 200, -590 + 220 * i);
		}
	}

	static Type2Control Type2 () {
		Type2Control panel = new GameObject ("Type2").AddComponent<Type2Control> ();
		panel._rect = (RectTransform)panel.transform;
		panel._rectContent = (RectTransform)new GameObject ("Content").transform;
		panel.SizeScrollView = new Vector2 (300, 80);
		panel.sizeObj = new Vector2 (100, 50);
		panel.distanceObj = new Vector2 (10, 0);
		panel.ObjMore = Prefab ();
		return panel;
	}

	[Fact]
	public void Type2FetchesServerIconsOnceAndReusesThem () {
		string[] icons = { Png (4, 5), Png (6, 7) };
		ConstantSdk.listMoreApp = icons.Select ((icon, i) => new MoreApp { icon = icon, package_name = "p" + i }).ToList ();
		// The menu is left before its downloads finish; the next Start fetches them.
		Type2 ();
		Host.Frame (0.02f);
		// The load removes every object not kept, so the first panel's coroutines are never
		// resumed.
		Application.LoadLevel ("Menu");
		Type2Control panel = Type2 ();
		Host.Frame (0.02f);
		// The second panel's icons arrive a frame later, so its first frame shows no items.
		Assert.Empty (Items (panel._rectContent));
		Host.Frame (0.02f);
		// Items are expected 110 apart in x (width 100 plus gap 10), with the first at 210, to the
		// right of the second at 100.
		Assert.Equal (310, panel._rectContent.sizeDelta.x);
		itemMoreGame[] items = Items (panel._rectContent);
		Assert.Equal (new [] { 4, 6 }, items.Select (item => item._img.sprite.texture.width));
		Check (items [0], "p0", 210, -40);
		Check (items [1], "p1", 100, -40);
		foreach (string icon in icons) {
			File.Delete (new Uri (icon).LocalPath);
		}
		// The icon files are gone, so widths 4 and 6 on a new panel mean the first fetch was kept
		// and reused.
		Type2Control again = Type2 ();
		Host.Frame (0.02f);
		Assert.Equal (new [] { 4, 6 }, Items (again._rectContent).Select (item => item._img.sprite.texture.width));
	}

	[Fact]
	public void Type2UsesInspectorProfilesWithoutServerList () {
		Type2Control panel = Type2 ();
		panel.ObjProfile = new [] { "a", "b" }.Select (p => new Obj1 { _package = p, _sprite = new Sprite () }).ToArray ();
		Host.Frame (0.02f);
		Assert.Equal (310, panel._rectContent.sizeDelta.x);
		itemMoreGame[] items = Items (panel._rectContent);
		Check (items [0], "a", 210, -40);
		Check (items [1], "b", 100, -40);
	}

	[Fact]
	public void Type3ShowsOneRandomProfileOpensItsPageAndCloseQuits () {
		Type3Control panel = new GameObject ("Type3").AddComponent<Type3Control> ();
		panel.ObjProfile = new [] { "a", "b" }.Select (p => new Obj2 { _package = p, _sprite = new Sprite () }).ToArray ();
		panel.ObjMore = Prefab ();
		Host.Frame (0.02f);
		// The single item is parented to the panel itself, not to a content object.
		itemMoreGame item = Assert.Single (Items (panel.transform));
		// A zero size keeps the prefab's own.
		Assert.Equal (new Vector2 (1, 2), item._rect.sizeDelta);
		Obj2 shown = panel.ObjProfile.Single (p => p._sprite == item._img.sprite);
		panel.ClickMe ();
		// Which profile is shown is random, so the expected URL is found from the shown sprite.
		Assert.EndsWith ("=" + shown._package, Application.openedURL);
		panel.Close ();
		Assert.True (Application.quit);
	}

	[Fact]
	public void ItemShowsProfileIdlesThenRingsAndOpensLink () {
		GameObject content = new GameObject ("Content");
		itemMoreGame item = Prefab ().GetComponent<itemMoreGame> ();
		Sprite sprite = new Sprite ();
		item.init ("com.example.game", sprite, new Vector2 (50, 60), new Vector2 (7, 8), content.transform);
		Assert.Same (sprite, item._img.sprite);
		Assert.Equal (new Vector2 (50, 60), item._rect.sizeDelta);
		Assert.Same (content.transform, item.transform.parent);
		Assert.Equal ("idle", item._ani.state);
		// The item is expected to stay idle through 0.75 s and to ring by 2.05 s in all.
		Run (0.75f);
		Assert.Equal ("idle", item._ani.state);
		Run (1.3f);
		Assert.Equal ("rung", item._ani.state);
		Check (item, "com.example.game", 7, 8);
	}

	[Fact]
	public void RatePopupSurvivesLevelLoadsAndSpawnsByIndex () {
		RateGameCallColtrol rate = new GameObject ("Rate").AddComponent<RateGameCallColtrol> ();
		rate.hc = new GameObject ("hc");
		rate.vc = new GameObject ("vc");
		// The load removes every object not kept. The popup survives, so its script is expected to
		// keep its object across loads.
		Application.LoadLevel ("Level");
		Assert.Same (rate, RateGameCallColtrol.Instance);
		RateGameCallColtrol.Instance.CallRate (1);
		RateGameCallColtrol.Instance.CallRate (2);
		// hc and vc were removed by the load, yet the fields still hold them, so CallRate 1 and 2
		// clone them back into the scene.
		Assert.Equal (new [] { "Rate", "hc(Clone)", "vc(Clone)" }, Host.scene.Select (g => g.name));
	}
}
