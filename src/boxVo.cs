using UnityEngine;

public class boxVo : MonoBehaviour {

	public GameObject Effectvo;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	 void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Player") {
			// The effect is spawned at the box's position before the box destroys itself.
			Instantiate (Effectvo, transform.position, transform.rotation);
			Destroy (gameObject);
		}
	}
}
