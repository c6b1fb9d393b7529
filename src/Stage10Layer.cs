using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Stage 10: blue and yellow buttons reverse the spin of their blocks.
/// </summary>
public class Stage10Layer : GameLayer
{
	//青ブロック
	private Rigidbody2D _blockBlue;
	//黄色ブロック
	private Rigidbody2D _blockYellow;
	//青の状態 [true:待機状態 false:回避状態]
	private bool _isBlue;
	//黄色の状態 [true:待機状態 false:回避状態]
	private bool _isYellow;

	//回転速度
	private const float _ANGLE_SPEED = 150f;

	public Stage10Layer()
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
		// Both blocks start in the avoid state, away from the black walls.
		_isYellow = false;

		//ゲーム準備処理
		Invoke("StartE", 1.2f);
	}

	private void StartE()
	{
		//玉を動かす
		_ball.isKinematic = false;
		_ball.velocity = new Vector2(3.5f, 0f);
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
			// Angular velocity is set every frame, so the spin stays constant whatever collisions
			// do to it.
			_blockBlue.angularVelocity = _ANGLE_SPEED;
		}
		else
		{
			_blockBlue.angularVelocity = -_ANGLE_SPEED;
		}

		if(_isYellow)
		{
			// Yellow spins the opposite way to blue for the same state.
			_blockYellow.angularVelocity = -_ANGLE_SPEED;
		}
		else
		{
			_blockYellow.angularVelocity = _ANGLE_SPEED;
		}
	}
}
