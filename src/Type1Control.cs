/*
 * Builds a vertical list of itemMoreGame entries from ObjProfile, each centred horizontally in the
 * view.
 */
using UnityEngine;

[System.Serializable]public class Obj  {
	public string _package;
	public Sprite _sprite;
}
public class Type1Control : MonoBehaviour {

	public Vector2 SizeScrollView;
	public RectTransform _rect;
	public RectTransform _rectContent;
	public Vector2 sizeObj;
	public Vector2 distanceObj;

	public Obj[] ObjProfile;
	public GameObject ObjMore;

	void Start () {
		if (SizeScrollView != Vector2.zero) {
			_rect.sizeDelta = SizeScrollView;
		}
		// The height fits all items and gaps plus a 100 margin. For example, three items 100 tall
		// with gaps of 20 give 3*100+2*20+100 = 440.
		_rectContent.sizeDelta = new Vector2 (0,sizeObj.y*ObjProfile.Length + distanceObj.y*(ObjProfile.Length - 1) + 100);

		for (int i = 0; i < ObjProfile.Length; i++) {
			GameObject _obj = Instantiate (ObjMore) as GameObject;
			// Items stack upward from the bottom. In that example, item 0 sits at y = -440+50+0+50
			// = -340.
			_obj.GetComponent<itemMoreGame> ().init (ObjProfile [i]._package , ObjProfile[i]._sprite , sizeObj , new Vector2(_rect.sizeDelta.x/2 ,-_rectContent.sizeDelta.y + (i + 0.5f) * sizeObj.y + i *distanceObj.y + 50) , _rectContent.transform);
		}
	}
}
