using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Stage 13: blue bounces its block, yellow reverses its block's spin, and red is moved by the
/// MoveTate component.
/// </summary>
public class Stage13Layer : GameLayer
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

	//移動速度
	private const float _MOVE_SPEED = 3f;
	//回転速度
	private const float _ANGLE_SPEED = 150f;


	public Stage13Layer()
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
		//つまり、最初は回避状態
		_isBlue = false;
		_isYellow = false;

		//ゲーム準備処理
		Invoke("StartE", 1.2f);
	}

	private void StartE()
	{
		//玉を動かす
		_ball.isKinematic = false;
		_ball.velocity = new Vector2(3.5f, 1.5f);
	}


	//青ボタン押下
	public void BtnBlue()
	{
		AudioManager.GetInstance().SoundMoveShort();

		//青ブロックを跳ねさせます
		_blockBlue.velocity = new Vector2(0f, 7f);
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

		//------ブロック制御
		if(_isYellow)
		{
			// The blue block is not driven here and moves only when its button is pressed.
			_blockYellow.angularVelocity = -_ANGLE_SPEED;
		}
		else
		{
			_blockYellow.angularVelocity = _ANGLE_SPEED;
		}
	}
}
