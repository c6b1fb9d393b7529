/*
 * Runs stage 8: 1.2 s after Start the ball is released to the right with a slight rise. Blue is
 * launched straight up, yellow is flung right and up, and red passes the press to BtnMove on its
 * MoveTate component.
 */
using UnityEngine;

public class Stage8Layer : GameLayer {

	// 青の四角
	private Rigidbody2D _blockBlue;
	
	// 黄色の四角
	private Rigidbody2D _blockYellow;
	
	// 赤の四角
	private MoveTate _blockRed;
	
	// スタートした際
	protected override void Start() {
		
		// 親のStart
		base.Start();
	
		// 青い四角
		_blockBlue = GameObject.Find("BlockBlue").GetComponent<Rigidbody2D>();
	
		// 黄色の四角
		_blockYellow = GameObject.Find("BlockYellow").GetComponent<Rigidbody2D>();
		
		// 赤の四角
		_blockRed = GameObject.Find("BlockRed").GetComponent<MoveTate>();
	
		// 少ししたら開始
		Invoke("StartE", 1.2f);
	}
	
	// 開始
	private void StartE() {

		// ボールを固めてあった設定を解除して、右方向に移動させる
		_ball.isKinematic = false;
		_ball.velocity = new Vector2(6.5f, 1.3f);
	}

	// 青を切り替えるボタンが押された
	public void BtnBlue() {
		AudioManager.GetInstance().SoundMoveShort();
		
		// 真上に移動させる
		_blockBlue.velocity = new Vector2(0, 5.5f);
	}
	
	// 黄色を切り替えるボタンが押された
	public void BtnYellow() {
		// Yellow's new velocity replaces its current motion, and its horizontal 6.5 equals the
		// ball's launch speed.
		AudioManager.GetInstance().SoundFlip();
		
		// 右上に移動させる
		_blockYellow.velocity = new Vector2(6.5f, 2.5f);
	}

	// 赤を切り替えるボタンが押された
	public void BtnRed() {
		AudioManager.GetInstance().SoundMoveSlow();
		
		// 有向性のない動き
		_blockRed.BtnMove();
	}
}
