/*
 * Runs stage 5: one second after Start the ball is released moving right. Each button toggles one
 * block between two rest heights; BlockBlue, BlockYellow and BlockRed, called from Update, move
 * the blocks 0.05 per frame. Blue rests low in _ST_NONE and high in _ST_END, while yellow and red
 * rest high in _ST_NONE and low in _ST_END, so their first press moves them down. A step that
 * would cross a limit is skipped and the state changes instead, so each block stops within 0.05 of
 * its limit.
 */
using UnityEngine;

public class Stage5Layer : GameLayer {

	// outコードが始まる前に
	private const int _ST_NONE = 0;
	
	// outコードが終わった後に
	private const int _ST_END = 1;
	
	// 上に動いているとき
	private const int _ST_UP = 2;
	
	// 下に動いているとき
	private const int _ST_DOWN = 3;
	
	// 青の四角
	private GameObject _blockBlue;
	
	// 黄色の四角
	private GameObject _blockYellow;
	
	// 赤の四角
	private GameObject _blockRed;
	
	// 青の四角の進行度
	private int _stBlue;
	
	// 黄色の四角の進行度
	private int _stYellow;
	
	// 赤の四角の進行度
	private int _stRed;
	
	// スタートした際
	protected override void Start() {
		
		// 親のStart
		base.Start();
		
		// 青い四角
		_blockBlue = GameObject.Find("BlockBlue");
	
		// 黄色の四角
		_blockYellow = GameObject.Find("BlockYellow");
	
		// 赤の四角
		_blockRed = GameObject.Find("BlockRed");

		// 進行度
		_stBlue = _ST_NONE;
		_stYellow = _ST_NONE;
		_stRed = _ST_NONE;
		
		// 少ししたら開始
		Invoke("StartE", 1.0f);
	}
	
	// 開始
	private void StartE() {
		
		// ボールを固めてあった設定を解除して、右方向に移動させる
		_ball.isKinematic = false;
		_ball.velocity = new Vector2(2.5f, 0.0f);
	}

	// 青を切り替えるボタンが押された
	public void BtnBlue() {
		AudioManager.GetInstance().SoundMoveSlow();
		
		// 真上に移動させる
		// 最初が真下だったら一旦上に動かす（なめらかに反対のアニメーションを実装したかった）
		if (_stBlue == _ST_NONE || _stBlue == _ST_DOWN) {
			// From the low rest or while falling, blue rises; from the high rest or while rising,
			// it falls, so a press mid-move reverses it.
			_stBlue = _ST_UP;
			
		// 上に上がっていたら下げる
		}else {
			_stBlue = _ST_DOWN;
		}
		
	}
	
	// 黄色を切り替えるボタンが押された
	public void BtnYellow() {
		AudioManager.GetInstance().SoundMoveSlow();
		
		// 真下に移動させる
		// 最初が真上だったら一旦下に動かす（なめらかに反対のアニメーションを実装したかった）
		if (_stYellow == _ST_NONE || _stYellow == _ST_UP) {
			// This mirrors blue: from the high rest or while rising, yellow falls; otherwise it
			// rises.
			_stYellow = _ST_DOWN;
			
		// 下がっていたら上げる
		}else {
			_stYellow = _ST_UP;
		}
	}

	// 赤を切り替えるボタンが押された
	public void BtnRed() {
		AudioManager.GetInstance().SoundMoveSlow();
		
		// 真下に移動させる
		// 最初が真上だったら一旦下に動かす（なめらかに反対のアニメーションを実装したかった）
		if (_stRed == _ST_NONE || _stRed == _ST_UP) {
			_stRed = _ST_DOWN;
			
		// 下がっていたら上げる
		}else {
			_stRed = _ST_UP;
		}
	}

	// 各フレームごとの処理
	protected override void Update() {
	
		// 親のUpdate
		base.Update();

		// 各四角ごとの処理
		BlockBlue();
		BlockYellow();
		BlockRed();
	}
	
	// 各四角ごとの処理 - 青
	private void BlockBlue() {
		
		// 青を動かす
		float px = _blockBlue.transform.position.x;
		float py = _blockBlue.transform.position.y;
		
		// 進行度合いによって上下に移動している場合
		if (_stBlue == _ST_UP) {
			
			// 上に移動させる
			float trgY = py + (0.05f);
			// Steps are per frame and not scaled by time, so the speed follows the frame rate; the
			// 1.68 climb from 0.92 takes about 33 frames.
			if (trgY > 2.6f) {
				_stBlue = _ST_END;
			}else {
				_blockBlue.transform.position = new Vector3(px, trgY, 0);
			}
		
		// 下に移動させる
		}else if (_stBlue == _ST_DOWN) {
			float trgY = py - (0.05f);
			
			if (trgY < 0.92f) {
				_stBlue = _ST_NONE;
			}else {
				_blockBlue.transform.position = new Vector3(px, trgY, 0);
			}
		}
	}
	
	// 各四角ごとの処理 - 黄色
	private void BlockYellow() {
		
		// 黄色を動かす
		float px = _blockYellow.transform.position.x;
		float py = _blockYellow.transform.position.y;
		
		// 進行度合いによって上下に移動している場合
		if (_stYellow == _ST_UP) {

			// 上に移動させる
			float trgY = py + (0.05f);
			// Reaching the top returns yellow to _ST_NONE, its starting rest.
			if (trgY > 1.34f) {
				_stYellow = _ST_NONE;
			}else {
				_blockYellow.transform.position = new Vector3(px, trgY, 0);
			}
		
		// 下に移動させる
		}else if (_stYellow == _ST_DOWN) {
			float trgY = py - (0.05f);
			if (trgY < -1.49f) {
				_stYellow = _ST_END;
			}else {
				_blockYellow.transform.position = new Vector3(px, trgY, 0);
			}
		}
	}
	
	// 各四角ごとの処理 - 赤
	private void BlockRed() {
		
		// 赤を動かす
		float px = _blockRed.transform.position.x;
		float py = _blockRed.transform.position.y;
		
		// 進行度合いによって上下に移動している場合
		if (_stRed == _ST_UP) {

			// 上に移動させる
			float trgY = py + (0.05f);
			// Red travels 1.11 between -1.76 and -0.65, which takes about 22 steps.
			if (trgY > -0.65) {
				_stRed = _ST_NONE;
			}else {
				_blockRed.transform.position = new Vector3(px, trgY, 0);
			}
		
		// 下に移動させる
		}else if (_stRed == _ST_DOWN) {
			float trgY = py - (0.05f);
			if (trgY < -1.76f) {
				_stRed = _ST_END;
			}else {
				_blockRed.transform.position = new Vector3(px, trgY, 0);
			}
		}
	}
}
