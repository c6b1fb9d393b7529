/*
 * Runs stage 6: 1.2 s after Start the ball is released moving right. The blue and yellow buttons
 * fling their flip bodies up-left and up-right. The red button passes the press to BtnMove on the
 * block's MoveTate component.
 */
using UnityEngine;

public class Stage6Layer : GameLayer {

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
		_blockBlue = GameObject.Find("BlockBlueFlip").GetComponent<Rigidbody2D>();
	
		// 黄色の四角
		_blockYellow = GameObject.Find("BlockYellowFlip").GetComponent<Rigidbody2D>();
		
		// 赤の四角
		_blockRed = GameObject.Find("BlockRed").GetComponent<MoveTate>();
	
		// 少ししたら開始
		Invoke("StartE", 1.2f);
	}
	
	// 開始
	private void StartE() {

		// ボールを固めてあった設定を解除して、右方向に移動させる
		_ball.isKinematic = false;
		_ball.velocity = new Vector2(5.0f, 0.0f);
	}

	// 青を切り替えるボタンが押された
	public void BtnBlue() {
		// The assigned velocity overrides the body's current motion; yellow mirrors this up-right
		// at the same speed.
		AudioManager.GetInstance().SoundFlip();
		
		// 左上に移動させる
		_blockBlue.velocity = new Vector2(-2.5f, 2.5f);
	}
	
	// 黄色を切り替えるボタンが押された
	public void BtnYellow() {
		AudioManager.GetInstance().SoundFlip();
		
		// 右上に移動させる
		_blockYellow.velocity = new Vector2(2.5f, 2.5f);
	}

	// 赤を切り替えるボタンが押された
	public void BtnRed() {
		_blockRed.BtnMove();
	}
}
