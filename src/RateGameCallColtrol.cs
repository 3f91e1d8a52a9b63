/*
 * Singleton that survives scene loads. CallRate spawns hc for index 1 and vc for any other index.
 */
using UnityEngine;

public class RateGameCallColtrol : MonoBehaviour {

	public GameObject hc;
	public GameObject vc;

	public static RateGameCallColtrol Instance;
	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad (gameObject);
		Instance = this;
	}

	public void CallRate(int index){
		if (index == 1) {
			Instantiate (hc);
		} else {
			Instantiate (vc);
		}
	}
}
