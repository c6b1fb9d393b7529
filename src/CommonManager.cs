/*
 * Keeps one persistent object, created before the first scene loads, that carries two values
 * across scene loads: the current stage number, starting at 1, and the scene the help screen
 * returns to, starting at EditLayer.
 */
using UnityEngine;

public class CommonManager : MonoBehaviour {
	
	// CommonManager
	private static CommonManager _commonManager;
	
	// ステージ番号
	private int _stageNo;
	
	// ヘルプから来た場合の戻り先
	private string _helpFromScene;

	// 初期化処理
	[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
	static void CreateInstance() {
		
		// 初期化処理
		var commonManager = new GameObject("CommonManager", typeof(CommonManager));
		if (commonManager == null) {
			Debug.Log("CommonManager 初期化失敗");
		}
	}
	
	// インスタンスの取得
	public static CommonManager GetInstance() {
		return _commonManager;
	}
	
	// CommonManagerが生成された際の処理
	private void Awake() {
		
		// 既にインスタンスが生成されていた場合は何もしない
		if (_commonManager != null) {
			// A later instance returns without registering, so the first one's values survive.
			return;
		}
		
		// インスタンス
		_commonManager = this;
		
		// CommonManagerの破棄をしない
		DontDestroyOnLoad(_commonManager);
		
		// ステージ番号
		_stageNo = 1;
		
		// ヘルプから来た場合の戻り先
		_helpFromScene = "EditLayer";
	}
	
	// ステージ番号を設定
	public void SetStageNo(int no) {
		_stageNo = no;
	}
	
	// ステージ番号を取得
	public int GetStageNo() {
		return _stageNo;
	}
	
	// ヘルプから来て、戻る場所
	public void SetHelpFromScene(string scene) {
		// CanvasBase.GoGame stores a stage scene name here before it sends a first-time player to
		// help.
		_helpFromScene = scene;
	}
	
	// ヘルプから来て、戻る場所
	public string GetHelpFromScene() {
		return _helpFromScene;
	}
}
