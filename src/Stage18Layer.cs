using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Stage 18: blue is kicked straight up, yellow reverses a horizontal slide, and red is moved by
/// MoveTate.
/// </summary>
public class Stage18Layer : GameLayer
{
	//青ブロック
	private Rigidbody2D _blockBlue;
	//黄色ブロック
	private Rigidbody2D _blockYellow;
	//赤ブロック
	private MoveTate _blockRed;
	//青の状態 [true:飛ばす方向 false:飛ばさない方向]
	private bool _isBlue;
	//黄色の状態 [true:待機状態 false:回避状態]
	private bool _isYellow;
	//赤ブロックの状態 [true:待機状態 false:回避状態]
	private bool _isRed;

	//移動速度
	private const float _MOVE_SPEED = 5f;
	private const float _MOVE_SPEED_R = 3f;
	//回転速度
	private const float _ANGLE_SPEED = 150f;


	public Stage18Layer()
	{
	}

	// Use this for initialization
	protected override void Start()
	{
		base.Start();

		//各ブロックの取得
		_blockBlue = GameObject.Find("BlockBlue").GetComponent<Rigidbody2D>();
		_blockYellow = GameObject.Find("BlockYellow").GetComponent<Rigidbody2D>();
		_blockRed = GameObject.Find("BlockRed").GetComponent<MoveTate>();
		//各ブロックの状態は、黒い壁がある場所とは反対側にしておく
		_isBlue = false;
		_isYellow = true;
		// This red flag is never read; the red block moves only through MoveTate.
		_isRed = true;

		//ゲーム準備処理
		Invoke("StartE", 1.2f);
	}

	private void StartE()
	{
		//玉を動かす
		_ball.isKinematic = false;
		_ball.velocity = new Vector2(4.6f, 1f);
	}


	//青ボタン押下
	public void BtnBlue()
	{
		AudioManager.GetInstance().SoundMoveShort();

		//青ブロックを跳ねさせます
		_blockBlue.velocity = new Vector2(0f, _MOVE_SPEED+1f);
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

		//ボタンに仕組んであるクラスで処理します
		_blockRed.BtnMove();
	}

	// Update is called once per frame
	protected override void Update()
	{
		base.Update();

		if(_isYellow)
		{
			_blockYellow.velocity = new Vector2(_MOVE_SPEED, 0f);
		}
		else
		{
			_blockYellow.velocity = new Vector2(-_MOVE_SPEED, 0f);
		}
	}
}
