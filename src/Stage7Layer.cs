/*
 * Runs stage 7: 1.2 s after Start the ball is released moving mostly upward. Each of the three
 * buttons plays the same sound and calls BtnMove on its block's MoveYoko component.
 */
using UnityEngine;

public class Stage7Layer : GameLayer {

	// 青の有向性のない四角
	private MoveYoko _blockBlue;
	
	// 黄色の有向性のない四角
	private MoveYoko _blockYellow;
	
	// 赤の有向性のない四角
	private MoveYoko _blockRed;
	
	// スタートした際
	protected override void Start() {
		
		// 親のStart
		base.Start();
	
		// 青い四角
		_blockBlue = GameObject.Find("BlockBlue").GetComponent<MoveYoko>();
	
		// 黄色の四角
		_blockYellow = GameObject.Find("BlockYellow").GetComponent<MoveYoko>();
		
		// 赤の四角
		_blockRed = GameObject.Find("BlockRed").GetComponent<MoveYoko>();
		
		// 少ししたら開始
		Invoke("StartE", 1.2f);
	}
	
	// 開始
	private void StartE() {

		// ボールを固めてあった設定を解除して、上方向に移動させる
		_ball.isKinematic = false;
		// A vertical speed of 10 against a horizontal 1.3 sends the ball steeply up and slightly
		// to the right.
		_ball.velocity = new Vector2(1.3f, 10.0f);
	}

	// 青を切り替えるボタンが押された
	public void BtnBlue() {
		AudioManager.GetInstance().SoundMoveSlow();
		
		// 有向性のない動き
		_blockBlue.BtnMove();
	}
	
	// 黄色を切り替えるボタンが押された
	public void BtnYellow() {
		AudioManager.GetInstance().SoundMoveSlow();
		
		// 有向性のない動き
		_blockYellow.BtnMove();
	}

	// 赤を切り替えるボタンが押された
	public void BtnRed() {
		AudioManager.GetInstance().SoundMoveSlow();

		// 有向性のない動き
		_blockRed.BtnMove();
	}
}
