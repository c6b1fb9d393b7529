using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Stage 19: blue and yellow are kicked upward, and red reverses a fast vertical slide.
/// </summary>
public class Stage19Layer : GameLayer
{
	//青ブロック
	private Rigidbody2D _blockBlue;
	//黄色ブロック
	private Rigidbody2D _blockYellow;
	//赤ブロック
	private Rigidbody2D _blockRed;
	//青の状態 [true:飛ばす方向 false:飛ばさない方向]
	private bool _isBlue;
	//黄色の状態 [true:待機状態 false:回避状態]
	private bool _isYellow;
	//赤ブロックの状態 [true:待機状態 false:回避状態]
	private bool _isRed;

	//移動速度
	private const float _MOVE_SPEED = 5f;
	private const float _MOVE_SPEED_R = 6.0f;
	//回転速度
	private const float _ANGLE_SPEED = 300f;


	public Stage19Layer()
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
		_isBlue = false;
		_isYellow = false;
		_isRed = true;

		//ゲーム準備処理
		Invoke("StartE", 1.2f);
	}

	private void StartE()
	{
		//玉を動かす
		_ball.isKinematic = false;
		// The ball is launched down and to the right.
		_ball.velocity = new Vector2(4f, -4f);
	}


	//青ボタン押下
	public void BtnBlue()
	{
		AudioManager.GetInstance().SoundFlip();

		//青ブロックを跳ねさせます
		_blockBlue.velocity = new Vector2(0f, 4.2f);
	}

	//黄色ボタン押下
	public void BtnYellow()
	{
		AudioManager.GetInstance().SoundFlip();

		//黄ブロックを跳ねさせます
		_blockYellow.velocity = new Vector2(0f, 5.35f);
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

		if(_isRed)
		{
			// Red moves up or down at 6 every frame.
			_blockRed.velocity = new Vector2(0f, _MOVE_SPEED_R);
		}
		else
		{
			_blockRed.velocity = new Vector2(0f, -_MOVE_SPEED_R);
		}
	}
}
