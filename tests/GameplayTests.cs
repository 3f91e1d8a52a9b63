/*
 * Drives gameplay scripts by building their objects by hand, stepping frames and sending the
 * collision, trigger and animation-event messages the engine would send. It then checks positions,
 * velocities, animator flags and what is left in the scene. Each script's fields are set after
 * AddComponent, so they take effect from the first frame's Start onward. The last test checks the
 * string helpers on their own.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class GameplayTests : Scene {

	/// <summary>
	/// The tag lets a tag lookup find the player. The velocity (3, -5) lets the bounce tests tell
	/// the kept x part from a replaced y part.
	/// </summary>
	static GameObject Player (float x, float y) {
		GameObject player = new GameObject ("Player") { tag = "Player" };
		player.transform.position = new Vector3 (x, y, 0);
		player.AddComponent<ControllPlayer> ();
		player.AddComponent<Rigidbody2D> ().velocity = new Vector2 (3, -5);
		player.AddComponent<Collider2D> ();
		return player;
	}

	/// <summary>
	/// Smoothing 1 over a 0.02 s frame is expected to move the camera 0.02 of the way to a player
	/// at (1, 1). Smoothing 100 is expected to reach the player, except where x stops at the box's
	/// ±5 and y at ±2. z stays -10 in every case.
	/// </summary>
	[Theory]
	[InlineData (1, 1, 1, 0.02f, 0.02f)]
	[InlineData (100, 9, 0, 5, 0)]
	[InlineData (100, -9, 0, -5, 0)]
	[InlineData (100, 0, 9, 0, 2)]
	[InlineData (100, 0, -9, 0, -2)]
	public void CameraFollowsPlayerInsideItsBox (float smoothing, float x, float y, float camX, float camY) {
		Player (x, y);
		CameraFollowPlayer follow = new GameObject ("Camera").AddComponent<CameraFollowPlayer> ();
		follow.gameObject.AddComponent<Camera> ();
		follow.transform.position = new Vector3 (0, 0, -10);
		follow.lowX = -5;
		follow.highX = 5;
		follow.smoothing = smoothing;
		Host.Frame (0.02f);
		Assert.Equal (new Vector3 (camX, camY, -10), follow.transform.position);
		Assert.Equal (smoothing < 2 ? smoothing + 0.03 : smoothing - 0.03, follow.smoothing, 3);
	}

	[Fact]
	public void BoxBreaksWhenThePlayerTouchesIt () {
		boxVo box = new GameObject ("box").AddComponent<boxVo> ();
		box.transform.position = new Vector3 (3, 4, 0);
		box.Effectvo = new GameObject ("effect");
		Host.Frame (0.02f);
		box.gameObject.SendMessage ("OnTriggerEnter2D", new GameObject ("stone").AddComponent<Collider2D> ());
		Assert.Contains (box.gameObject, Host.scene);
		box.gameObject.SendMessage ("OnTriggerEnter2D", Player (0, 0).GetComponent<Collider2D> ());
		Assert.DoesNotContain (box.gameObject, Host.scene);
		Assert.Equal (new Vector3 (3, 4, 0), Host.scene.Find (g => g.name == "effect(Clone)").transform.position);
	}

	static batNay Block (bool boom) {
		batNay block = new GameObject ("block").AddComponent<batNay> ();
		block.gameObject.AddComponent<Collider2D> ().size = new Vector2 (2, 1);
		block.gameObject.AddComponent<Animator> ().enabled = false;
		block.boom = boom;
		block.nay = true;
		block.rby = 12;
		Host.Frame (0.02f);
		return block;
	}

	/// <summary>
	/// The block sits at the origin with size 2 by 1, so its collider's bounds.max.y is 0.5. The
	/// player at y 1 is above that edge, and at y 0 below it.
	/// </summary>
	[Theory]
	[InlineData (1, true)]
	[InlineData (0, false)]
	public void BounceBlockBouncesPlayerLandingFromAbove (float y, bool bounced) {
		batNay block = Block (false);
		GameObject player = Player (0, y);
		block.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = player });
		Assert.Equal (bounced, block.GetComponent<Animator> ().enabled);
		Assert.Equal (new Vector2 (3, bounced ? 12 : -5), player.GetComponent<Rigidbody2D> ().velocity);
	}

	[Fact]
	public void BoomBlockStartsOnTouchAndAnimationEventsStopRemoveAndBringItBack () {
		batNay block = Block (true);
		block.timeXH = 1;
		block.groundFall = true;
		Animator anim = block.GetComponent<Animator> ();
		GameObject player = Player (0, 1);
		block.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = player });
		Assert.False (anim.enabled);
		block.gameObject.SendMessage ("OnTriggerEnter2D", player.GetComponent<Collider2D> ());
		Assert.True (anim.enabled);
		block.gameObject.SendMessage ("pEndAnim");
		Assert.False (anim.enabled);
		block.transform.position = new Vector3 (0, -3, 0);
		block.gameObject.SendMessage ("xuatHien");
		// The clock stood at 0.02 s when xuatHien was sent, so this frame reaches 0.62 s, short of
		// timeXH = 1 s later. The next frame reaches 1.22 s, past it.
		Host.Frame (0.6f);
		Assert.False (anim.enabled);
		Host.Frame (0.6f);
		Assert.True (anim.enabled);
		Host.Frame (0.02f);
		Assert.False (anim.enabled);
		Assert.Equal (new Vector3 (), block.transform.position);
		block.gameObject.SendMessage ("pDesTroy");
		Assert.DoesNotContain (block.gameObject, Host.scene);
	}

	[Fact]
	public void UtilStringsTrimAndEscape () {
		Assert.Equal ("", UtilStrings.TrimSpace (null));
		Assert.Equal ("", UtilStrings.TrimSpace (""));
		Assert.Equal ("a b", UtilStrings.TrimSpace (" a b\t"));
		Assert.Equal ("Tom &amp; &apos;Jo&apos; &quot;x&quot;", UtilStrings.ReplaceUnsafeChars ("Tom & 'Jo' \"x\""));
	}
}
