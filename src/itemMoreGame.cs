/*
 * One promotional icon. init sets the sprite, the store URL for the package, the size, the parent
 * and the position, then plays idle. After a random 0.8 to 2 seconds it switches to rung.
 */
using UnityEngine;
using UnityEngine.UI;
public class itemMoreGame : MonoBehaviour {

	private string urlMore;
	public Image _img;
	public RectTransform _rect;
	public Animator _ani;

	public void init(string _package , Sprite _spr , Vector2 size , Vector2 pos , Transform _trsPa){
		_img.sprite = _spr;
		urlMore = "https://play.google.com/store/apps/details?id="+_package;

		// A zero size or zero position keeps the prefab's own value.
		if (size != Vector2.zero) {
			_rect.sizeDelta = size;
		}

		transform.parent = _trsPa;

		if (pos != Vector2.zero) {
			_rect.localPosition = pos;
		}

		rung ();
	}

	public void ClickMe(){
		Application.OpenURL (urlMore);
	}

	private void rung(){
		_ani.Play("idle" , 0 , 0);
		Invoke ("callrung", Random.Range (0.8f, 2));
	}
	private void callrung(){
		_ani.Play("rung" , 0 , 0);
	}
}
