/*
 * Sets 60 fps and fits a 640x1136 design to the screen through the Camera on the same object;
 * subclasses that override Awake must call base.Awake. On Android the back key quits the app.
 */
using UnityEngine;

public class LayerBase : MonoBehaviour {
	
	// 定数
	private const int _FRAME_RATE = 60;
	private const float _ORTHOGRAPHIC_SIZE = 5.68f;
	private const float _WIDTH = 640;
	private const float _HEIGHT = 1136;
	private const float _ASPECT = _HEIGHT / _WIDTH;
	
	// カメラ
	protected Camera _cam;
	
	// Awake.
	protected virtual void Awake() {
		
		// フレームレート
		Application.targetFrameRate = _FRAME_RATE;
		
		// カメラ
		_cam = GetComponent<Camera>();
		
		// 黒枠（高さが解像度1:2）
		float screenAspect = ((float)Screen.height / (float)Screen.width);
		float newOrthographicSize = _ORTHOGRAPHIC_SIZE;
		// A 1536x2048 screen (aspect 1.33, below 1.775) gets rw of about 0.75, leaving side bars
		// of about 12% each; a 1080x1920 screen (aspect 1.778) instead raises the orthographic
		// size to about 5.69.
		if (_ASPECT > screenAspect) {
			
			 // Viewport計算
			float rh = _HEIGHT / Screen.height;
			float rw = _WIDTH / (Screen.width * rh);
			_cam.rect = new Rect((1f - rw) / 2f, 0, rw, 1);
			
		// 黒枠（幅が解像度1:2）
		}else {
			
			// 傾きを計算して、持ち上げる
			newOrthographicSize = _ORTHOGRAPHIC_SIZE * (screenAspect / _ASPECT);
		}
		
		// オルソグラフィックサイズを再設定
		_cam.orthographicSize = newOrthographicSize;
	}
	
	// Update.
	private void Update() {
		
		// Runtimeの場合
		if (Application.platform == RuntimePlatform.Android){
		
			// Escape（戻るキーが押された）
			if (Input.GetKeyDown(KeyCode.Escape)) {
				Application.Quit();
			}
		}
	}
}
