/*
 * Stage 3 layer: the blue button flips the blue block up and to the right, and the yellow button
 * slides the yellow object sideways by moving its transform 0.05 units per frame in Update until
 * it reaches a limit.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Stage3Layer : GameLayer
{
	/// <summary>
	/// States for the yellow object's slide; _ST_END marks that it has reached the right limit.
	/// </summary>
	private const int _ST_NONE = 0;
	private const int _ST_END = 1;
	private const int _ST_LEFT = 2;
	private const int _ST_RIGHT = 3;

	//青ブロック
	private Rigidbody2D _blockBlue;
	//永遠の仏陀
	private GameObject _blockYellow;
	//黄色ブロックの状態
	private int _stYellow;


	public Stage3Layer()
	{
	}

	// Use this for initialization
	protected override void Start()
	{
		base.Start();

		//各ブロックの取得
		_blockBlue = GameObject.Find("BlockBlueFlip").GetComponent<Rigidbody2D>();
		_blockYellow = GameObject.Find("BlockYellow");
		_stYellow = _ST_NONE;

		//ゲーム準備処理
		Invoke("StartE", 1.5f);
	}

	private void StartE()
	{
		//玉を動かす
		_ball.isKinematic = false;
		_ball.velocity = new Vector2(-5.1f, -3.5f);
	}

//青ボタン押下
	public void BtnBlue()
	{
		AudioManager.GetInstance().SoundFlip();

		//青ブロックを跳ねさせます
		_blockBlue.velocity = new Vector2(4.5f, 4.5f);
	}

	//黄色ボタン押下
	public void BtnYellow()
	{
		AudioManager.GetInstance().SoundMoveSlow();

		//仏陀を横にずらす
		if(_stYellow == _ST_NONE || _stYellow == _ST_LEFT)
		{
			// From rest or after a left slide, the next press goes right; from a right slide or
			// its end, the next press goes left.
			_stYellow = _ST_RIGHT;
		}
		else
		{
			_stYellow = _ST_LEFT;
		}
	}



	//赤ボタン押下
	public void BtnRed()
	{
	}

	// Update is called once per frame
	protected override void Update()
	{
		base.Update();


		//------仏陀位置制御
		float xBase = _blockYellow.transform.position.x;
		float yBase = _blockYellow.transform.position.y;
		if(_stYellow == _ST_RIGHT)
		{
			float x = xBase + 0.05f;
			// The step that would cross the limit is not applied; for example, from x = 0.58 the
			// next x is 0.63, so the object stays at 0.58.
			if(x > 0.6f)
			{
				_stYellow = _ST_END;
			}
			else
			{
				_blockYellow.transform.position = new Vector3(x, yBase, 0f);
			}
			return;
		}
		else if(_stYellow == _ST_LEFT)
		{
			float x = xBase - 0.05f;
			// Passing -1.3 returns to the rest state, so the next press slides right again.
			if(x < -1.3f)
			{
				_stYellow = _ST_NONE;
			}
			else
			{
				_blockYellow.transform.position = new Vector3(x, yBase, 0f);
			}
			return;
		}
	}
}
