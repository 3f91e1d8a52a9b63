/*
 * Builds a horizontal list of itemMoreGame entries. It uses ConstantSdk.listMoreApp when that
 * exists and ObjProfile otherwise. For the remote list, img coroutines download each icon into the
 * static ObjLoadProfile, which outlives this component. A later Start therefore shows cached
 * entries at once and fetches only the empty slots. Items are laid out right to left, with index 0
 * nearest the right edge of the content.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]public class Obj1  {
	public string _package;
	public Sprite _sprite;
}

public class Type2Control : MonoBehaviour {

	public Vector2 SizeScrollView;
	public RectTransform _rect;
	public RectTransform _rectContent;
	public Vector2 sizeObj;
	public Vector2 distanceObj;

	public Obj1[] ObjProfile;
	public GameObject ObjMore;

	/// <summary>
	/// Indexed like listMoreApp. A null slot is an icon that has not arrived yet or whose download
	/// failed.
	/// </summary>
	public static Obj1[] ObjLoadProfile;

	void Start () {
		if (SizeScrollView != Vector2.zero) {
			_rect.sizeDelta = SizeScrollView;
		}
		if (ConstantSdk.listMoreApp != null) {
			// Width example: three apps 100 wide with gaps of 20 give 3*100+2*20+100 = 440.
			_rectContent.sizeDelta = new Vector2 (sizeObj.x * ConstantSdk.listMoreApp.Count + distanceObj.x * (ConstantSdk.listMoreApp.Count - 1) + 100 , 0);
			// The first Start downloads every icon, later ones those not yet fetched. Each item is
			// created when its own download finishes, so items appear in completion order.
			if (ObjLoadProfile == null) {
				ObjLoadProfile = new Obj1[ConstantSdk.listMoreApp.Count];
				for (int i = 0; i < ConstantSdk.listMoreApp.Count; i++) {
					Debug.Log (ConstantSdk.listMoreApp [i].icon);
					StartCoroutine (img (ConstantSdk.listMoreApp [i].icon , i));
				}
			} else {
				for (int i = 0; i < ObjLoadProfile.Length; i++) {
					if (ObjLoadProfile [i] == null) {
						StartCoroutine (img (ConstantSdk.listMoreApp [i].icon , i));
						continue;
					}
					GameObject _obj = Instantiate (ObjMore) as GameObject;
					// In that example, item 0 lands at x = 440-50-0-50 = 340 and item 1 at
					// 440-150-20-50 = 220, both centred vertically at half the view height.
					_obj.GetComponent<itemMoreGame> ().init (ObjLoadProfile [i]._package , ObjLoadProfile [i]._sprite , sizeObj , new Vector2(_rectContent.sizeDelta.x - (i + 0.5f) * sizeObj.x - i *distanceObj.x - 50 , -_rect.sizeDelta.y/2 ) , _rectContent.transform);
				}
			}
		} else {
			_rectContent.sizeDelta = new Vector2 (sizeObj.x * ObjProfile.Length + distanceObj.x * (ObjProfile.Length - 1) + 100 , 0);

			for (int i = 0; i < ObjProfile.Length; i++) {
				GameObject _obj = Instantiate (ObjMore) as GameObject;
				_obj.GetComponent<itemMoreGame> ().init (ObjProfile [i]._package , ObjProfile [i]._sprite , sizeObj , new Vector2(_rectContent.sizeDelta.x - (i + 0.5f) * sizeObj.x - i *distanceObj.x - 50 , -_rect.sizeDelta.y/2 ) , _rectContent.transform);
			}
		}
	}

	IEnumerator img(string urlLoad ,int index){
		WWW www = new WWW (urlLoad);
		yield return www;
		// A failed download leaves its slot null, so the next Start tries it again.
		if (www.error != null) {
			yield break;
		}
		ObjLoadProfile [index] = new Obj1 ();
		ObjLoadProfile [index]._sprite = Sprite.Create (www.texture, new Rect(0 , 0 , www.texture.width , www.texture.height), new Vector2());
		www.Dispose ();
		// The package name is read from listMoreApp by the same index, so that list must keep its
		// order and length between calls.
		ObjLoadProfile [index]._package = ConstantSdk.listMoreApp[index].package_name;
		GameObject _obj = Instantiate (ObjMore) as GameObject;
		_obj.GetComponent<itemMoreGame> ().init (ObjLoadProfile [index]._package , ObjLoadProfile [index]._sprite , sizeObj , new Vector2(_rectContent.sizeDelta.x - (index + 0.5f) * sizeObj.x - index *distanceObj.x - 50 , -_rect.sizeDelta.y/2 ) , _rectContent.transform);
	}
}
