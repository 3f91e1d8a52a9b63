/*
 * Platform that plays its Animator when the player lands on it from above. If boom is set, the
 * player entering its trigger plays it instead. With nay set, a landing also calls the player's
 * batNay with rby.
 */
using UnityEngine;
using System.Collections;

public class batNay : MonoBehaviour {

	private Animator anim;
	public float timeXH;
	public bool boom;
	public bool nay;
	public bool groundFall;
	private Vector3 posStart;

	public int rby;

	void Start () {
		anim = GetComponent<Animator> ();
		posStart = transform.position;
	}
	
	void OnCollisionEnter2D(Collision2D other){

		if (other.gameObject.tag == "Player" && !boom) {
			// A contact counts as a landing only when the player's pivot is above the top of this
			// collider.
			if (gameObject.GetComponent<Collider2D> ().bounds.max.y < other.transform.position.y) {
				anim.enabled = true;
				if (nay) {
					other.gameObject.GetComponent<ControllPlayer> ().batNay (rby);
				}
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Player" && boom) {
			anim.enabled = true;
		}
	}

	void pEndAnim(){
		anim.enabled = false;
	}
	void pDesTroy(){
		Destroy (gameObject);
	}

	/// <summary>
	/// Waits timeXH, runs the Animator for 0.01 seconds, then stops it. With groundFall set, it
	/// also moves the object back to where Start found it.
	/// </summary>
	IEnumerator xuatHien(){
		anim.enabled = false;
		yield return new WaitForSeconds (timeXH);
		anim.enabled = true;
		yield return new WaitForSeconds (0.01f);
		anim.enabled = false;
		if (groundFall) {
			transform.position = posStart;
		}
	}
}
