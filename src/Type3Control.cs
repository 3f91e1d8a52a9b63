/*
 * Shows one random ObjProfile entry as an itemMoreGame at PosObj. ClickMe opens the store page for
 * that same entry, and Close quits.
 */
using UnityEngine;

[System.Serializable]public class Obj2  {
	public string _package;
	public Sprite _sprite;
}

public class Type3Control : MonoBehaviour {
	
	public Vector2 sizeObj;
	public Vector2 PosObj;
	private int index;
	public Obj2[] ObjProfile;
	public GameObject ObjMore;

	void Start () {
		// The integer Random.Range excludes its maximum, so index stays inside a non-empty array.
		index = Random.Range (0 , ObjProfile.Length);
		GameObject _obj = Instantiate (ObjMore) as GameObject;
		_obj.GetComponent<itemMoreGame> ().init (ObjProfile [index]._package, ObjProfile[index]._sprite , sizeObj , PosObj , transform);
	}
	public void ClickMe(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=" + ObjProfile [index]._package);
	}
	public void Close(){
		Application.Quit ();
	}
}
