/*
 * Fills the title screen's four cross-promotion slots. Start hides them, then IconAd downloads a
 * platform-specific list, builds _dispIconList and starts one GetIconImg coroutine per entry,
 * which reveals its slot once the image arrives. If the list request fails, LocalIcon fills the
 * slots from four built-in entries and Canvas images instead. BtnIcon opens the store URL of the
 * entry whose index matches the pressed slot.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.UI;

public class TitleLayer : LayerBase {
	
	// アイコン画面
	public RawImage[] _iconList;
	public Text[] _iconNameList;
	public Image _iconNew;
	
	// アイコンstring
	private static readonly string[] _localIcon1 = new string[] {"1436804403", "pickel", "ﾊﾟﾜｰｼｮﾍﾞﾙ"};
	private static readonly string[] _localIcon2 = new string[] {"1438598324", "spider", "ｽﾊﾟｲﾀﾞｰﾌｫｰﾙ"};
	private static readonly string[] _localIcon3 = new string[] {"1439420276", "jumpwall2", "壁げりｼﾞｬﾝﾌﾟ"};
	private static readonly string[] _localIcon4 = new string[] {"1440368662", "stack2", "ﾌﾞﾛｯｸﾂﾐﾂﾐ"};

	// 自アプリ名
	private const string _APP_NAME = "colorbox";

	// IconUrl
	private const string _ICON_URL_IOS = "https://icons.example/icon/txt/list_ios.txt";
	private const string _ICON_URL_ANDROID = "https://icons.example/icon/txt/list_android.txt";
	
	// Url
	private const string _localiOSUrl = "https://itunes.apple.com/app/apple-store/id{0}?pt=000000&ct=ic&mt=8";
	private const string _localAndroidUrl = "https://play.google.com/store/apps/details?id=com.example.{0}";
	
	// アイコンリスト
	private List<IconObject> _dispIconList = new List<IconObject>();

	// スタートした際
	private void Start() {
		
		// 非表示
		for (int i = 0; i < 4; i++) {
			// _iconList needs at least four entries, and each slot stays hidden until it is
			// filled.
			_iconList[i].gameObject.SetActive(false);
		}
		_iconNew.gameObject.SetActive(false);
		
		// アイコン広告
		StartCoroutine(IconAd());
	}
	
	private void TestFilter() {
	}
	
	// アイコン広告
	private IEnumerator IconAd() {
		
		// Android
		string iconUrl = _ICON_URL_IOS;
		if (Application.platform == RuntimePlatform.Android) {
			iconUrl = _ICON_URL_ANDROID;
			Debug.Log("----- Android です");
		}

		// 全てのアイコンの取得
		UnityWebRequest request = UnityWebRequest.Get(iconUrl);
		request.method = "GET";
		yield return request.SendWebRequest();
		
		// HTTPリクエスト異常終了時
		if (request.isNetworkError || request.isHttpError){
			Debug.Log("Iconテキスト取得エラー : " + request.error); 
			request.Dispose();
			LocalIcon();
			yield break;
		}
		
		// 自アプリに含まれていなかったら広告に表示する
		var lines = request.downloadHandler.text.Split('\n');
		request.Dispose();
		int cnt = 0;
		List<string> pickupIconList = new List<string>();
		foreach (var line in lines){
			// Fields are 0 app id, 1 image URL, 2 store URL, 3 name, 4 the value GetNew returns
			// and 5 weight; the own-app line is skipped before the field count is checked.
			var param = line.Split(' ');
			
			// 自アプリを除外
			if (param[0].Equals(_APP_NAME)) {
				continue;
			}
			
			// 異常な空行をリターン
			if (param.Length < 5) {
				continue;
			}
			
			// 2D（固定）
			cnt++;
			// The first app that passes the checks always takes slot 0, the slot that gets the new
			// badge. Each later app enters the pool once per unit of weight, so an app with weight
			// 3 is three times as likely as one with weight 1.
			if (cnt == 1) {
				_dispIconList.Add(new IconObject(param));
				
			// その他アイコン
			}else {
				int weight = int.Parse(param[5]);
				for (int i = 0; i < weight; i++) {
					pickupIconList.Add(line);
				}
			}
		}

		// 表示する数だけのアイコン抽出
		int dispNum = 4 - _dispIconList.Count;
		for (int i = 0; i < dispNum; i++) {
			
			// 未表示のアプリが残っていなければ抽出を終える
			if (!pickupIconList.Exists(pickLine => !_dispIconList.Exists(iconObject => pickLine.Split(' ')[0].Equals(iconObject.GetAppId())))) {
				break;
			}
			
			// ランダムに抽出する
			int randIdx = RandomIdx(pickupIconList);
			var param = pickupIconList[randIdx].Split(' ');
			_dispIconList.Add(new IconObject(param));
		}
		
		// 各アイコンの取得
		int iconIdx = 0;
		foreach(IconObject iconObject in _dispIconList){
			
			// 画像取得
			StartCoroutine(GetIconImg(iconObject.GetImgUrl(), iconIdx));
			
			// 画面に表示
			_iconNameList[iconIdx].text = iconObject.GetName();
			
			// 次へ
			iconIdx++;
		}
	}

	// ランダム抽出（重複対応）
	private int RandomIdx(List<string> iconList) {
		
		// Redraws by recursion while the drawn app is already displayed; IconAd calls this only
		// after confirming that an undisplayed app remains.
		int randIdx = UnityEngine.Random.Range(0, iconList.Count);
		string line = iconList[randIdx];
		var param = line.Split(' ');
		
		bool isCheck = false;
		foreach(IconObject iconObject in _dispIconList){
			if (param[0].Equals(iconObject.GetAppId())) {
				isCheck = true;
			}
		}
		
		// 重複をもう一度抽出
		if (isCheck) {
			randIdx = RandomIdx(iconList);
		}
		return randIdx;
	}

	// 画像取得
	private IEnumerator GetIconImg(string url, int idx){
		
		UnityWebRequest req = UnityWebRequestTexture.GetTexture(url);
		yield return req.SendWebRequest();
	
		// HTTPリクエスト異常終了時
		if (req.isNetworkError || req.isHttpError){
			Debug.Log("Icon画像取得エラー : " + req.error); 

		}else {
			_iconList[idx].texture = DownloadHandlerTexture.GetContent(req);
			_iconList[idx].gameObject.SetActive(true);
			
			// Only slot 0 gets the new badge, and only once its image loads.
			if (idx == 0) {
				_iconNew.gameObject.SetActive(true);
			}
		}
		req.Dispose();
	}

	// アイコンボタンが押された
	public void BtnIcon(int idx) {
		Debug.Log("BtnIcon : " + idx);
		
		Application.OpenURL(_dispIconList[idx].GetStoreUrl());
	}
	
	// ローカルアイコンを表示する
	private void LocalIcon() {
		
		// Canvas
		GameObject canvas = GameObject.Find("Canvas");

		// localIconList
		List<string[]> localIconList = new List<string[]>();
		localIconList.Add(_localIcon1);
		localIconList.Add(_localIcon2);
		localIconList.Add(_localIcon3);
		localIconList.Add(_localIcon4);
		
		// 表示と遷移先URLを設定
		for (int i = 0; i < 4; i++) {
			foreach (Transform child in canvas.transform) {
				// An entry is added only when a child named LocalIcon(i+1) exists, so the list
				// indices match the slots only when all four children exist.
				if (child.name == "LocalIcon" + (i + 1)) {
					_iconList[i].texture = child.GetComponent<Image>().mainTexture;
					_iconList[i].gameObject.SetActive(true);
					
					_iconNameList[i].text = localIconList[i][2]; 

					// Each built-in entry holds a store ID, an Android package suffix and a name;
					// the iOS URL is the default and is replaced on Android.
					string storeUrl = string.Format(_localiOSUrl, localIconList[i][0]);
					if (Application.platform == RuntimePlatform.Android) {
						storeUrl = string.Format(_localAndroidUrl, localIconList[i][1]);
					}
					_dispIconList.Add(new IconObject(storeUrl));
				}
			}
		}
	}
}
