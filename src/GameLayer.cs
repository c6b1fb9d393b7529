/*
 * Base for each stage scene: Awake reads the stage number from the scene name, Start finds the
 * ball, the captions and the canvas, and Update drives a state machine from waiting to playing to
 * miss or clear. Subclasses call base.Start and base.Update first, then release the kinematic ball
 * later; the canvas performs the delayed scene change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameLayer : LayerBase
{
	private const int _ST_PRE = 0;
	private const int _ST_PLAY = 1;
	private const int _ST_MISS = 2;
	private const int _ST_CLEAR = 3;
	private const float _AREA_X = 3.35f;
	private const float _AREA_Y = -4.2f;

	protected Ball _ballObj;
	protected Rigidbody2D _ball;
	private MojiManager _mojiMiss;
	private MojiManager _mojiClear;
	private CanvasBase _canvasBase;
	private int _st;
	private int _stageNo;
	private int _stopCnt;


	protected override void Awake()
	{
		base.Awake();

		_st = _ST_PRE;
		_stopCnt = 0;

		//ステージ番号を取得
		string sceneName = SceneManager.GetActiveScene().name;
		string str = sceneName.Replace("Stage", string.Empty);
		// The scene name must be "Stage" followed by digits, for example "Stage12" gives 12; any
		// other name makes int.Parse throw.
		_stageNo = int.Parse(str);
		CommonManager.GetInstance().SetStageNo(_stageNo);
	}

	// Use this for initialization
	protected virtual void Start()
	{
		Debug.Log("GameLayer Start");

		GameObject canvasObj = GameObject.Find("GameCanvas");
		foreach(Transform value in canvasObj.transform)
		{
			if(value.name == "MojiMiss")
			{
				_mojiMiss = value.GetComponent<MojiManager>();
			}
			else if(value.name == "MojiClear")
			{
				_mojiClear = value.GetComponent<MojiManager>();
			}
		}

		_ballObj = GameObject.Find("BallObj").GetComponent<Ball>();
		_ball = GameObject.Find("BallObj").GetComponent<Rigidbody2D>();
		_canvasBase = GameObject.Find("GameCanvas").GetComponent<CanvasBase>();
		_ball.isKinematic = true;
	}

	// Update is called once per frame
	protected virtual void Update()
	{
		//Android戻るボタンでリザルトに戻る
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				GoResult();
				return;
			}
		}




		float ballX = _ball.transform.position.x;
		float ballY = _ball.transform.position.y;

		//フィールドに入ってない状態
		if(_st == _ST_PRE)
		{
			//フィールドに入った
			if(-_AREA_X < ballX && ballX < _AREA_X)
			{
				// Both bounds are exclusive, so a ball at exactly x = 3.35 has not entered the
				// field yet.
				_st = _ST_PLAY;
			}
		}
		//プレイ中
		else if(_st == _ST_PLAY)
		{
			//フィールド外
			if(ballX < -_AREA_X || _AREA_X < ballX || ballY < _AREA_Y)
			{
				GameOver();
			}

			//動きが止まった場合はゲームオーバー
			float ballVx = _ball.velocity.x;
			float ballVy = _ball.velocity.y;
			// A near-zero vertical speed turns on angular drag so a resting ball stops rolling,
			// and the stop count grows only when horizontal speed is also within ±0.015.
			if(-0.015f < ballVy && ballVy < 0.015f)
			{
				_ball.angularDrag = 1f;
				if(-0.015f < ballVx && ballVx < 0.015f)
				{
					_stopCnt++;
					// The count must exceed 20, so it takes 21 consecutive still frames to end the
					// game.
					if(_stopCnt > 20)
					{
						_ball.velocity = Vector2.zero;
						GameOver();
					}
				}
				else
				{
					// Horizontal movement resets the stop count as well.
					_stopCnt = 0;
				}
			}
			else
			{
				_ball.angularDrag = 0f;
				_stopCnt = 0;
			}
		}
	}

	//効果音再生中か？
	public bool IsSound()
	{
		if(_st == _ST_PLAY)
		{
			return true;
		}
		return false;
	}

	//ゲームオーバー
	public void GameOver()
	{
		// Only the playing state can end, which also stops GameOver and Clear from both firing.
		if(_st != _ST_PLAY)
		{
			return;
		}
		_st = _ST_MISS;
		Invoke("GameOverE", 0.2f);
	}

	public void GameOverE()
	{
		AudioManager.GetInstance().SoundMiss();
		_mojiMiss.DispMoji();
		Invoke("GoResult", 1.5f);
	}

	//クリア
	public void Clear()
	{
		if(_st != _ST_PLAY)
		{
			return;
		}
		_st = _ST_CLEAR;

		AudioManager.GetInstance().SoundClear();
		_mojiClear.DispMoji();

		//開放済みステージ番号を取得
		int maxStageNo = PlayerPrefs.GetInt(Util.DB_MAX_STAGE_NO, 1);
		//クリアしたステージが開放済みステージを超えていたら記録する
		if(maxStageNo <= _stageNo)
		{
			// For example, clearing stage 3 with 3 stored saves 4, while clearing it with 5 stored
			// leaves 5; the stored value defaults to 1.
			PlayerPrefs.SetInt(Util.DB_MAX_STAGE_NO, _stageNo+1);
		}

		if(_stageNo == Util.MAX_STAGE)
		{
			Invoke("GoClear", 1.5f);
		}
		else
		{
			Invoke("GoSelect", 1.5f);
		}
	}

	public void GoResult()
	{
		_canvasBase.GoResultSilent();
	}

	public void GoSelect()
	{
		_canvasBase.GoSelectSilent();
	}
	public void GoClear()
	{
		_canvasBase.GoClear();
	}
}
