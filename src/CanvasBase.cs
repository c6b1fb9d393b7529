/*
 * Handles UI buttons that change scenes. GoLayer plays the button sound, sets _isPush to block
 * further presses and loads the scene after 0.15 s through GoLayerE. The Silent variants and
 * GoClear skip both the sound and the guard and wait only 0.01 s. The policy and store buttons
 * play the sound and open an external page 0.15 s later through Invoke.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CanvasBase : MonoBehaviour {
	
	// 押されているかどうかのフラグ
	private bool _isPush;

	// init
	private void Awake() {

		// 押されているかどうかのフラグ
		_isPush = false;
	}

	// レイヤー遷移-セレクト
	public void GoSelect() {
		GoLayer("SelectLayer");
	}	

	// レイヤー遷移-セレクト-サイレント
	public void GoSelectSilent() {
		StartCoroutine(GoLayerE(0.01f, "SelectLayer"));
	}	
	
	// レイヤー遷移-エディット/クリア
	public void GoEdit() {
		
		// 開発モードではクリア画面を表示する
		if (Util.DEBUG_CLEAR == 1) {
			GoLayer("ClearLayer");
		}else {
			GoLayer("EditLayer");
		}
	}

	// レイヤー遷移-タイトル
	public void GoTitle() {
		GoLayer("TitleLayer");
	}	

	// レイヤー遷移-リザルト
	public void GoResult() {
		GoLayer("ResultLayer");
	}
	
	// レイヤー遷移-リザルト-サイレント（結果のデータを先に読ませておく）
	public void GoResultSilent() {
		StartCoroutine(GoLayerE(0.01f, "ResultLayer"));
	}
	
	// HELPページへ
	public void GoHelp() {
		GoLayer("HelpLayer");
	}	
	
	// BlockClearPanel - 挑戦する
	public void GoClear() {
		StartCoroutine(GoLayerE(0.01f, "ClearLayer"));
	}
	
	// 呼び出し元のステージに戻る
	public void GoFromHelp() {
		// Loads the scene that GoGame stored, or EditLayer, CommonManager's starting value, if
		// none was stored.
		GoLayer(CommonManager.GetInstance().GetHelpFromScene());
	}
	
	// レイヤー遷移-結果報告
	public void GoGameResult() {
	
		// レイヤー遷移-結果報告
		GoLayer("Stage" + CommonManager.GetInstance().GetStageNo());
	}
	
	// ゲームへ遷移
	public void GoGame(int stageNo) {
		
		// StageNo
		string stageName = "STAGE" + stageNo;
		
		// 未プレイの場合はHelpを経由する
		int isHelp = PlayerPrefs.GetInt(Util.DB_HELP_LAYER, 0);
		// PlayerPrefs gives 0 for a missing key, and this class never writes it, so help is shown
		// first; for stageNo 3, help's GoFromHelp then loads STAGE3.
		if (isHelp == 0) {
			CommonManager.GetInstance().SetHelpFromScene(stageName);
			GoLayer("HelpLayer");
		
		// プレイ済みの場合はゲーム画面へ
		}else {
			GoLayer(stageName);
		}
	}
	
	// プライバシーポリシーページへ進む
	public void GoPolicy() {
		AudioManager.GetInstance().SoundBtn();
		Invoke("GoPolicyE", 0.15f);
	}
	
	// プライバシーポリシーページへ進む
	private void GoPolicyE() {
		Application.OpenURL("https://apps.example/web/policy.html");
	}
	
	// ストアのリンク先へ進む
	public void GoStore() {
		
		AudioManager.GetInstance().SoundBtn();
		Invoke("GoStoreE", 0.15f);
	}

	// ストアのリンク先へ進む
	private void GoStoreE() {
		
		// BANNER_BUTTON
		if (Application.platform == RuntimePlatform.Android) {
			Application.OpenURL("https://apps.example/web/android.html");

		}else {
			Application.OpenURL("https://itunes.apple.com/jp/developer/example-developer/id000000000");
		}
	}
	
	// SE
	private void GoLayer(string layerName) {
		
		// 既に押されていた場合は処理させない
		if (_isPush) {
			// _isPush is never cleared here, so once a transition starts, every later GoLayer call
			// on this object is ignored.
			return;
		}
		_isPush = true;

		// SE
		AudioManager.GetInstance().SoundBtn();

		// 遷移
		StartCoroutine(GoLayerE(0.15f, layerName));
	}
	
	// レイヤー遷移
	private IEnumerator GoLayerE(float delay, string layerName) {

		// 待機
		yield return new WaitForSeconds(delay);

		// 遷移
		SceneManager.LoadScene(layerName);
	}
}
