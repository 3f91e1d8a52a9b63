/*
 * Loads NextScenes five seconds after being enabled, counted in unscaled time so it runs while
 * timeScale is 0.
 */
using UnityEngine;

public class LoadingScenesControll : MonoBehaviour {

	public string NextScenes;
	private float countTime = 5;

	void OnEnable(){
		countTime = 5;
	}

	void Update(){
		countTime -= Time.unscaledDeltaTime;
		if (countTime <= 0) {
			// The timer is pushed to 150 so Next is not called again on later frames while the
			// scene loads.
			countTime = 150;
			Next ();
		}
	}

	void Next(){
		Application.LoadLevel (NextScenes);
	}
}
