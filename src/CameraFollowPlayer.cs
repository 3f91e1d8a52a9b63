/*
 * Eases the camera toward the player inside a clamped rectangle. FixedUpdate takes the player's x
 * and y, keeps the camera's own z, clamps the target to lowX to highX and lowY to highY, then
 * lerps part of the way there.
 */
using UnityEngine;

public class CameraFollowPlayer : MonoBehaviour {
	private Camera cam; 
	public float smoothing;
	private Vector3 targetCamPos;
	public float lowX;
	public float highX;

	public float lowY = -2f;
	public float highY = 2f;
	public GameObject Player;
	// Use this for initialization
	void Start () {
		cam = Camera.main;
		Player = GameObject.FindWithTag ("Player");
		targetCamPos = new Vector3 (Player.transform.position.x, Player.transform.position.y,transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {
        // Each frame smoothing steps by at most 0.03 toward 2 and then stays at 2, so the follow
        // speed settles over time.
        smoothing = Mathf.MoveTowards(smoothing ,2 , 0.03f);
    }

    void FixedUpdate () {
		targetCamPos = new Vector3 (Player.transform.position.x, Player.transform.position.y,transform.position.z);
		if (targetCamPos.x < lowX) {
			targetCamPos.x = lowX;
		}
		if (targetCamPos.x > highX ){
			targetCamPos.x = highX;
		}
		if (targetCamPos.y < lowY) {
			targetCamPos.y = lowY;
		}
		if (targetCamPos.y > highY ){
			targetCamPos.y = highY;
		}
		transform.position = Vector3.Lerp (transform.position, targetCamPos, smoothing * Time.deltaTime);
	}
}
