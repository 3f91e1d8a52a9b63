using UnityEngine;

public class ControllPlayer : MonoBehaviour {

	// Bounces the player: the vertical speed becomes rby and the horizontal one stays.
	public void batNay (int rby) {
		Rigidbody2D _rb = GetComponent<Rigidbody2D> ();
		_rb.velocity = new Vector2 (_rb.velocity.x, rby);
	}
}
