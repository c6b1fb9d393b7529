/*
 * Stage 1 layer with a single control: the blue button pushes the blue block upward at 4, while
 * yellow and red do nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Stage1Layer : GameLayer
{
	//青ブロック
	private Rigidbody2D _blockBlue;

	public Stage1Layer()
	{
	}

	// Use this for initialization
	protected override void Start()
	{
		base.Start();

		//各ブロックの取得
		_blockBlue = GameObject.Find("BlockBlue").GetComponent<Rigidbody2D>();

		//ゲーム準備処理
		Invoke("StartE", 1.0f);
	}

	private void StartE()
	{
		//玉を動かす
		_ball.isKinematic = false;
		// The ball leaves at 45 degrees up and to the right one second after Start.
		_ball.velocity = new Vector2(2.5f, 2.5f);
	}

	//青ボタン押下
	public void BtnBlue()
	{
		AudioManager.GetInstance().SoundMoveShort();

		//青ブロックを跳ねさせます
		_blockBlue.velocity = new Vector2(0f, 4f);
	}

	//黄色ボタン押下
	public void BtnYellow()
	{
	}

	//赤ボタン押下
	public void BtnRed()
	{
	}
}
