/*
 * Stage 2 layer: the blue and yellow buttons each give their block a one-shot upward push of 10,
 * with the long move sound; red does nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Stage2Layer : GameLayer
{
	//青ブロック
	private Rigidbody2D _blockBlue;
	//黄色ブロック
	private Rigidbody2D _blockYellow;

	public Stage2Layer()
	{
	}

	// Use this for initialization
	protected override void Start()
	{
		base.Start();

		//各ブロックの取得
		_blockBlue = GameObject.Find("BlockBlue").GetComponent<Rigidbody2D>();
		// The yellow body is looked up under the name BlockYellow40, so the scene object must
		// carry that exact name.
		_blockYellow = GameObject.Find("BlockYellow40").GetComponent<Rigidbody2D>();

		//ゲーム準備処理
		Invoke("StartE", 1.0f);
	}

	private void StartE()
	{
		//玉を動かす
		_ball.isKinematic = false;
		_ball.velocity = new Vector2(6f, 3f);
	}

	//青ボタン押下
	public void BtnBlue()
	{
		AudioManager.GetInstance().SoundMoveLong();

		//青ブロックを跳ねさせます
		_blockBlue.velocity = new Vector2(0f, 10f);
	}

	//黄色ボタン押下
	public void BtnYellow()
	{
		AudioManager.GetInstance().SoundMoveLong();

		//黄色ブロックを跳ねさせます
		_blockYellow.velocity = new Vector2(0f, 10f);
	}



	//赤ボタン押下
	public void BtnRed()
	{
	}
}
