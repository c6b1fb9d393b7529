/*
 * Sets up the stage select buttons: stages up to the unlocked number get a click handler that
 * starts that stage, the newest unlocked one shows the red sprite, and locked ones lose their
 * label and show the key sprite.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectLayer : LayerBase
{
	private Image _btnKey;
	private Image _btnRed;

	public CanvasBase _canvasBase;


	public SelectLayer()
	{
	}

	protected override void Awake()
	{
		base.Awake();
	}

	private void Start()
	{
		//開放済みステージ番号を取得
		int maxStageNo = PlayerPrefs.GetInt(Util.DB_MAX_STAGE_NO, 1);
		//デバッグ用処理
		if(Util.DEBUG_SELECT != 0)
		{
			maxStageNo = Util.DEBUG_SELECT;
		}


		GameObject selectCanvas = GameObject.Find("Canvas");
		//Imageを取得
		foreach(Transform child in selectCanvas.transform)
		{
			// BtnKey and BtnRed are only read here as sprite sources for the numbered buttons.
			if(child.name == "BtnKey")
			{
				_btnKey = child.GetComponent<Image>();
			}
			else if(child.name == "BtnRed")
			{
				_btnRed = child.GetComponent<Image>();
			}
		}

		//ボタンにイベントを貼り付ける
		foreach(Transform value in selectCanvas.transform)
		{
			for(int i=1; i<=Util.MAX_STAGE; i++)
			{
				//開放済みのステージのボタン
				if(i <= maxStageNo)
				{
					if(value.name == "Btn"+i)
					{
						// Copying i gives each click handler its own stage number; the for loop
						// variable is shared across iterations, so capturing it directly would
						// give every button the final value.
						int stageNo = i;
						//Buttonコンポーネントを取得
						Button btn = value.GetComponent<Button>();
						//ボタンにメソッドを登録
						btn.onClick.AddListener(
						delegate{	_canvasBase.GoGame(stageNo);	}
						);

						//現在未クリアのステージの場合は赤いボタンとする
						if(i == maxStageNo)
						{
							//赤いボタンのスプライトに差し替え
							value.GetComponent<Image>().sprite = _btnRed.sprite;
						}
					}
				}
				//未開放のボタン
				else if(i > maxStageNo)
				{
					if(value.name == "Btn"+i)
					{
						value.GetComponentInChildren<Text>().text = string.Empty;
						value.GetComponent<Image>().sprite = _btnKey.sprite;
					}
				}
			}
		}
	}
}
