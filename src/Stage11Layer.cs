using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Stage 11: blue and yellow buttons reverse the horizontal slide of their blocks.
/// </summary>
public class Stage11Layer : GameLayer
{
	//青ブロック
	private Rigidbody2D _blockBlue;
	//黄色ブロック
	private Rigidbody2D _blockYellow;
	//青の状態 [true:待機状態 false:回避状態]
	private bool _isBlue;
	//黄色の状態 [true:待機状態 false:回避状態]
	private bool _isYellow;

	//移動速度
	private const float _MOVE_SPEED = 8.2f;
	/// <summary>
	/// The yellow block slides at 2.0, much slower than blue at 8.2.
	/// </summary>
	private const float _MOVE_SPEED_Y = 2.0f;


	public Stage11Layer()
	{
	}

	// Use this for initialization
	protected override void Start()
	{
		base.Start();

		//各ブロックの取得
		_blockBlue = GameObject.Find("BlockBlue").GetComponent<Rigidbody2D>();
		_blockYellow = GameObject.Find("BlockYellow").GetComponent<Rigidbody2D>();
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
		// The ball is launched leftwards at 6.5.
		_ball.velocity = new Vector2(-6.5f, 0f);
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
	}

	// Update is called once per frame
	protected override void Update()
	{
		base.Update();

		//------ブロック制御
		if(_isBlue)
		{
			// Velocity is reapplied every frame so the block keeps its speed after hitting the
			// ball.
			_blockBlue.velocity = new Vector2(_MOVE_SPEED, 0f);
		}
		else
		{
			_blockBlue.velocity = new Vector2(-_MOVE_SPEED, 0f);
		}

		if(_isYellow)
		{
			_blockYellow.velocity = new Vector2(_MOVE_SPEED_Y, 0f);
		}
		else
		{
			_blockYellow.velocity = new Vector2(-_MOVE_SPEED_Y, 0f);
		}
	}
}
