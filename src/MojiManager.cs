/*
 * Hides its object until DispMoji shows it and starts a grow-then-shrink scale pulse that Update
 * advances each frame.
 */
using UnityEngine;

public class MojiManager : MonoBehaviour {
	
	// 文字の動き
	private int _st;
	private static readonly int _ST_NONE = 0;
	private static readonly int _ST_UP = 1;
	private static readonly int _ST_DOWN = 2;
	
	// init.
	private void Awake() {

		// 文字の動き
		_st = _ST_NONE;
		
		// 非表示
		gameObject.SetActive(false);
	}

	// ちょっと大きくなって戻ってくる
	private void Update() {
		
		Vector3 scl = transform.localScale;
		if (_st == _ST_UP) {
			transform.localScale += new Vector3(0.03f, 0.03f);
			// The check uses the scale from before this step; from 1 the object grows to 1.27,
			// then shrinks and stops near 1.17.
			if (scl.x > 1.23f) {
				_st = _ST_DOWN;
			}
			
		}else if (_st == _ST_DOWN) {
			transform.localScale -= new Vector3(0.02f, 0.02f);
			if (scl.x < 1.2f) {
				_st = _ST_NONE;
			}
		}
	}
	
	// 猫が当たった時の処理
	public void DispMoji() {
		gameObject.SetActive(true);
		_st = _ST_UP;
	}
}
