/*
 * Stage 20 layer: the blue and red buttons flip their block's horizontal direction, reapplied each
 * frame in Update, while the yellow button gives the yellow block a one-shot upward push of 6.5.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Stage20Layer : GameLayer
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
	private const float _MOVE_SPEED = 3f;
	private const float _MOVE_SPEED_R = 5f;
	//回転速度
	private const float _ANGLE_SPEED = 300f;


	public Stage20Layer()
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
		// Only red starts true, so it moves right while blue moves left.
		_isRed = true;

		//ゲーム準備処理
		Invoke("StartE", 1.2f);
	}

	private void StartE()
	{
		//玉を動かす
		_ball.isKinematic = false;
		// Launches the ball steeply upward at (1.3, 4) 1.2 seconds after Start.
		_ball.velocity = new Vector2(1.3f, 4f);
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
		_blockYellow.velocity = new Vector2(0f, 6.5f);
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
			// Blue uses literal speeds of 3 rather than a constant.
			_blockBlue.velocity = new Vector2(3f, 0f);
		}
		else
		{
			_blockBlue.velocity = new Vector2(-3f, 0f);
		}

		if(_isRed)
		{
			// Red moves at _MOVE_SPEED_R, 5 units per second, the fastest block here.
			_blockRed.velocity = new Vector2(_MOVE_SPEED_R, 0f);
		}
		else
		{
			_blockRed.velocity = new Vector2(-_MOVE_SPEED_R, 0f);
		}
	}
}
