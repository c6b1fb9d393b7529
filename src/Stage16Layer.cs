/*
 * Stage 16 layer: the blue button flips the blue block's spin, and the yellow and red buttons flip
 * their blocks between moving right and left at 3 units per second; Update reapplies all three
 * every frame.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Stage16Layer : GameLayer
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
	private const float _MOVE_SPEED_R = 3f;
	//回転速度
	private const float _ANGLE_SPEED = 150f;


	public Stage16Layer()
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
		// Yellow starts moving right, while blue spins with negative angular velocity and red
		// moves left.
		_isYellow = true;
		_isRed = false;

		//ゲーム準備処理
		Invoke("StartE", 1.2f);
	}

	private void StartE()
	{
		//玉を動かす
		_ball.isKinematic = false;
		// The ball starts almost flat to the right, launched 1.2 seconds after Start.
		_ball.velocity = new Vector2(5f, 1f);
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
		AudioManager.GetInstance().SoundMoveSlow();

		//状態を反転
		_isYellow = !_isYellow;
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
			// angularVelocity is in degrees per second, so the blue block turns 150 degrees each
			// second, counterclockwise when _isBlue is true.
			_blockBlue.angularVelocity = _ANGLE_SPEED;
		}
		else
		{
			_blockBlue.angularVelocity = -_ANGLE_SPEED;
		}

		if(_isYellow)
		{
			_blockYellow.velocity = new Vector2(_MOVE_SPEED, 0f);
		}
		else
		{
			_blockYellow.velocity = new Vector2(-_MOVE_SPEED, 0f);
		}

		if(_isRed)
		{
			// Red uses _MOVE_SPEED like yellow, so both move at 3.
			_blockRed.velocity = new Vector2(_MOVE_SPEED, 0f);
		}
		else
		{
			_blockRed.velocity = new Vector2(-_MOVE_SPEED, 0f);
		}
	}
}
