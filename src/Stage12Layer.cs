/*
 * Stage 12 layer: the blue and yellow buttons give their block a one-shot upward push, while the
 * red button toggles the red block's horizontal direction, which Update reapplies every frame.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Stage12Layer : GameLayer
{
	//青ブロック
	private Rigidbody2D _blockBlue;
	//黄色ブロック
	private Rigidbody2D _blockYellow;
	//赤ブロック
	private Rigidbody2D _blockRed;
	//赤ブロックの状態 [true:待機状態 false:回避状態]
	private bool _isRed;

	//移動速度
	private const float _MOVE_SPEED = 3f;


	public Stage12Layer()
	{
	}

	// Use this for initialization
	protected override void Start()
	{
		base.Start();

		//各ブロックの取得
		_blockBlue = GameObject.Find("BlockBlue").GetComponent<Rigidbody2D>();
		_blockYellow = GameObject.Find("BlockYellow").GetComponent<Rigidbody2D>();
		_blockRed = GameObject.Find("BlockRed").GetComponent<Rigidbody2D>();
		//各ブロックの状態は、黒い壁がある場所とは反対側にしておく
		//つまり、最初は回避状態
		_isRed = false;

		//ゲーム準備処理
		Invoke("StartE", 1.2f);
	}

	private void StartE()
	{
		//玉を動かす
		_ball.isKinematic = false;
		// Launches the ball up and to the right 1.2 seconds after Start.
		_ball.velocity = new Vector2(6.5f, 4.5f);
	}


	//青ボタン押下
	public void BtnBlue()
	{
		// Blue gets an upward speed of 3.5, while yellow gets 7.
		AudioManager.GetInstance().SoundFlip();

		//青ブロックを跳ねさせます
		_blockBlue.velocity = new Vector2(0f, 3.5f);
	}

	//黄色ボタン押下
	public void BtnYellow()
	{
		AudioManager.GetInstance().SoundFlip();

		//黄ブロックを跳ねさせます
		_blockYellow.velocity = new Vector2(0f, 7f);
	}

	//赤ボタン押下
	public void BtnRed()
	{
		AudioManager.GetInstance().SoundMoveSlow();

		//状態を反転
		_isRed = !_isRed;
	}

	// Update is called once per frame
	protected override void Update()
	{
		base.Update();

		//------赤ブロック制御
		if(_isRed)
		{
			// With _isRed false, the initial state, the red block moves right at 3 units per
			// second; each press reverses it.
			_blockRed.velocity = new Vector2(-_MOVE_SPEED, 0f);
		}
		else
		{
			_blockRed.velocity = new Vector2(_MOVE_SPEED, 0f);
		}
	}
}
