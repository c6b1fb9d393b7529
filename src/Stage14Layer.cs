using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Stage 14: blue reverses a horizontal slide, yellow bounces its block, and red reverses a
/// vertical slide.
/// </summary>
public class Stage14Layer : GameLayer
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
	private const float _MOVE_SPEED = 2f;
	private const float _MOVE_SPEED_R = 3f;
	//回転速度
	private const float _ANGLE_SPEED = 150f;


	public Stage14Layer()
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
		_isBlue = false;
		_isYellow = false;
		_isRed = false;

		//ゲーム準備処理
		Invoke("StartE", 1.2f);
	}

	private void StartE()
	{
		//玉を動かす
		_ball.isKinematic = false;
		// The ball is launched fast to the right and downward.
		_ball.velocity = new Vector2(8.8f, -4.5f);
	}


	//青ボタン押下
	public void BtnBlue()
	{
		AudioManager.GetInstance().SoundMoveSlow();

		//状態を反転
		_isBlue = !_isBlue;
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

		//------ブロック制御
		if(_isBlue)
		{
			// True moves blue left at 2, false moves it right.
			_blockBlue.velocity = new Vector2(-_MOVE_SPEED, 0f);
		}
		else
		{
			_blockBlue.velocity = new Vector2(_MOVE_SPEED, 0f);
		}

		if(_isRed)
		{
			// True raises the red block at 3, false lowers it.
			_blockRed.velocity = new Vector2(0f, 3f);
		}
		else
		{
			_blockRed.velocity = new Vector2(0f, -3f);
		}
	}
}
