/*
 * Runs stage 4: one second after Start the inherited ball is released moving left. The blue button
 * launches the blue body straight up. The yellow button toggles the yellow block between a low and
 * a high rest, and Update moves it 0.05 per frame.
 */
using UnityEngine;

public class Stage4Layer : GameLayer {

	// outコードが始まる前に
	private const int _ST_NONE = 0;
	
	// outコードが終わった後に
	private const int _ST_END = 1;
	
	// 上に動いているとき
	private const int _ST_UP = 2;
	
	// 下に動いているとき
	private const int _ST_DOWN = 3;
	
	// 青の四角
	private Rigidbody2D _blockBlue;
	
	// 黄色の四角
	private GameObject _blockYellow;
	
	// 黄色の四角の進行度
	private int _stYellow;

	// スタートした際
	protected override void Start() {
		
		// 親のStart
		base.Start();
		
		// 青い四角
		_blockBlue = GameObject.Find("BlockBlue").GetComponent<Rigidbody2D>();
	
		// 黄色の四角
		_blockYellow = GameObject.Find("BlockYellow");
		
		// 黄色の四角の進行度
		_stYellow = _ST_NONE;
	
		// 少ししたら開始
		Invoke("StartE", 1.0f);
	}
	
	// 開始
	private void StartE() {

		// ボールを固めてあった設定を解除して、左方向に移動させる
		_ball.isKinematic = false;
		_ball.velocity = new Vector2(-4.5f, 0.0f);
	}

	// 青を切り替えるボタンが押された
	public void BtnBlue() {
		// Assigning velocity replaces the body's motion, so a repeated press restarts the launch.
		AudioManager.GetInstance().SoundMoveShort();
		
		// 真上に移動させる
		_blockBlue.velocity = new Vector2(0, 6.1f);
	}
	
	// 黄色を切り替えるボタンが押された
	public void BtnYellow() {
		AudioManager.GetInstance().SoundMoveSlow();
		
		// 真上に移動させる
		// 最初が真下だったら一旦上に動かす（なめらかに反対のアニメーションを実装したかった）
		if (_stYellow == _ST_NONE || _stYellow == _ST_DOWN) {
			// From the bottom or while falling the block rises; from the top or while rising it
			// falls, so a press mid-move reverses it.
			_stYellow = _ST_UP;
			
		// 上に上がっていたら下げる
		}else {
			_stYellow = _ST_DOWN;
		}
	}

	// 赤を切り替えるボタンが押された
	public void BtnRed() {
	}

	// 各フレームごとの処理
	protected override void Update() {
	
		// 親のUpdate
		base.Update();

		// 黄色を動かす
		float px = _blockYellow.transform.position.x;
		float py = _blockYellow.transform.position.y;
		
		// 上に移動させる
		if (_stYellow == _ST_UP) {
			
			float trgY = py + (0.05f);
			// A step past 2.3 is skipped and the state becomes _ST_END, so the block rests within
			// 0.05 of the limit; the lower limit of -0.67 works the same way and returns to
			// _ST_NONE.
			if (trgY > 2.3f) {
				_stYellow = _ST_END;
			}else {
				_blockYellow.transform.position = new Vector3(px, trgY, 0);
			}
		
		// 下に移動させる
		}else if (_stYellow == _ST_DOWN) {
			
			float trgY = py - (0.05f);
			if (trgY < -0.67f) {
				_stYellow = _ST_NONE;
			}else {
				_blockYellow.transform.position = new Vector3(px, trgY, 0);
			}
		}

	}

}
