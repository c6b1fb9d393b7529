/*
 * Runs stage 9: 1.2 s after Start the ball is released moving left while spinning. Blue and red
 * pass presses to BtnMove on their MoveYoko components, and yellow is flung up-left.
 */
using UnityEngine;

public class Stage9Layer : GameLayer {

	// 青の有向性のない四角
	private MoveYoko _blockBlue;
	
	// 黄色の四角
	private Rigidbody2D _blockYellow;
	
	// 赤の有向性のない四角
	private MoveYoko _blockRed;
	
	// スタートした際
	protected override void Start() {
		
		// 親のStart
		base.Start();
	
		// 青い四角
		_blockBlue = GameObject.Find("BlockBlue").GetComponent<MoveYoko>();
	
		// 黄色の四角
		_blockYellow = GameObject.Find("BlockYellow").GetComponent<Rigidbody2D>();
		
		// 赤の四角
		_blockRed = GameObject.Find("BlockRed").GetComponent<MoveYoko>();
		
		// 少ししたら開始
		Invoke("StartE", 1.2f);
	}
	
	// 開始
	private void StartE() {

		// ボールを固めてあった設定を解除して、左方向に移動させる
		_ball.isKinematic = false;
		_ball.velocity = new Vector2(-6.5f, 0.0f);
		// Rigidbody2D angular velocity is in degrees per second, so 500 is about 1.4 turns per
		// second, and its sign sets the spin direction.
		_ball.angularVelocity = 500.0f;		// 回転を加えて工夫する
	}

	// 青を切り替えるボタンが押された
	public void BtnBlue() {
		AudioManager.GetInstance().SoundMoveSlow();
		
		// 有向性のない動き
		_blockBlue.BtnMove();
	}
	
	// 黄色を切り替えるボタンが押された
	public void BtnYellow() {
		AudioManager.GetInstance().SoundFlip();
		
		// 左上に移動させる
		_blockYellow.velocity = new Vector2(-3.0f, 3.0f);
	}

	// 赤を切り替えるボタンが押された
	public void BtnRed() {
		AudioManager.GetInstance().SoundMoveSlow();

		// 有向性のない動き
		_blockRed.BtnMove();
	}
}
