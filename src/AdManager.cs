/*
 * Creates one persistent ad object before the first scene loads and, when Util.DEBUG_AD is 0,
 * initializes the GoogleMobileAds SDK and loads a top banner and an interstitial. Android gets the
 * Android IDs, and every other platform, the editor included, gets the iOS IDs. The interstitial
 * in _interAd is destroyed and requested again after each close. ShowInterAd shows it only on
 * every sixth call while it is loaded. When Util.DEBUG_AD_TEST is 1, TestMode adds test devices to
 * each request.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class AdManager : MonoBehaviour {
	
	// AdManager
	private static AdManager _adManager;
	
	// 広告
	private int _interCnt;
	/// <summary>
	/// Each RequestInterAd call replaces this with a new instance, which is why the event handlers
	/// are attached there, to that new instance.
	/// </summary>
	private InterstitialAd _interAd;
	
	// 広告配置Cnt
	private const int _INTER_AD_CNT = 6;
	
	// Admod
	private const string _IOS_APP_ID = "YOUR_IOS_ADMOB_APP_ID";
	private const string _IOS_UNIT_BANNER_ID = "YOUR_IOS_BANNER_UNIT_ID";
	private const string _IOS_UNIT_INTER_ID = "YOUR_IOS_INTERSTITIAL_UNIT_ID";
	private const string _ANDROID_APP_ID = "YOUR_ANDROID_ADMOB_APP_ID";
	private const string _ANDROID_UNIT_BANNER_ID = "YOUR_ANDROID_BANNER_UNIT_ID";
	private const string _ANDROID_UNIT_INTER_ID = "YOUR_ANDROID_INTERSTITIAL_UNIT_ID";
	
	// 初期化処理
	[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
	static void CreateInstance() {
		
		// 初期化処理
		var adManager = new GameObject("AdManager", typeof(AdManager));
		// Adding the component runs Awake, which registers the instance; this check only logs.
		if (adManager == null) {
			Debug.Log("AdManager 初期化失敗");
		}
	}
	
	// インスタンスの取得
	public static AdManager GetInstance() {
		return _adManager;
	}
	
	// AdManagerが生成された際の処理
	private void Awake() {
		
		// インスタンス
		_adManager = this;
		
		// 広告
		_interCnt = 0;
		
		// AdManagerの破棄をしない
		DontDestroyOnLoad(_adManager);
		
		// 本体
		if (Util.DEBUG_AD == 0) {
			if (Application.platform == RuntimePlatform.Android) {
				MobileAds.Initialize(_ANDROID_APP_ID);
			}else {
				MobileAds.Initialize(_IOS_APP_ID);
			}
		
			// バナー広告のリクエスト
			RequestBannerAd();
		
			// 全画面広告のリクエスト
			RequestInterAd();
		}
	}
	
	// バナー広告のリクエスト
	private void RequestBannerAd() {
		
		// バナー広告の作成
		string bannerId = _IOS_UNIT_BANNER_ID;
		if (Application.platform == RuntimePlatform.Android) {
			bannerId = _ANDROID_UNIT_BANNER_ID;
		}
		BannerView bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Top);
		
		// 広告のロード
		AdRequest.Builder builder = new AdRequest.Builder();
		if (Util.DEBUG_AD_TEST == 1) {
			// TestMode changes the builder before Build, so the built request carries the test
			// devices.
			TestMode(ref builder);
		}
		AdRequest adRequest = builder.Build();
		bannerView.LoadAd(adRequest);
	}
	
	// 全画面広告のリクエスト
	private void RequestInterAd() {
		
		// 全画面広告の作成
		if (Application.platform == RuntimePlatform.Android) {
			_interAd = new InterstitialAd(_ANDROID_UNIT_INTER_ID);
		}else {
			_interAd = new InterstitialAd(_IOS_UNIT_INTER_ID);
		}
		
		// 広告のロード
		AdRequest.Builder builder = new AdRequest.Builder();
		if (Util.DEBUG_AD_TEST == 1) {
			TestMode(ref builder);
		}
		AdRequest adRequest = builder.Build();
		
		// 広告イベント
		_interAd.OnAdClosed += new EventHandler<EventArgs>(ClosedInterAd);				// 広告を閉じた
		// A load failure only logs and nothing retries here, so the next ShowInterAd that finds
		// the ad unloaded requests it again.
		_interAd.OnAdFailedToLoad += new EventHandler<AdFailedToLoadEventArgs>(FailedInterAd);	// 広告の読み込みに失敗した
		_interAd.OnAdLeavingApplication += new EventHandler<EventArgs>(LeavingInterAd);	// アプリを離れた
		
		// ロード
		_interAd.LoadAd(adRequest);
	}
	
	// 広告イベント - 広告を閉じた
	private void ClosedInterAd(object sender, EventArgs args) {
		if (_interAd != null) {
			// A shown interstitial is not reused: it is destroyed and a new one is requested for
			// the next ShowInterAd.
			_interAd.Destroy();
		}
		
		// もう一度ロードしなおして置く
		RequestInterAd();
	}
	
	// 広告イベント - 広告の読み込みに失敗した
	private void FailedInterAd(object sender, EventArgs args) {
		Debug.Log("AdMob 広告ロード 失敗");
	}
	
	// 広告イベント - アプリを離れた
	private void LeavingInterAd(object sender, EventArgs args) {
		Debug.Log("AdMob アプリを離れた");
	}
	
	// テスト設定
	private void TestMode(ref AdRequest.Builder builder) {
		builder.AddTestDevice("SIMULATOR");
		if (Application.platform == RuntimePlatform.Android) {
			builder.AddTestDevice("YOUR_ANDROID_TEST_DEVICE_ID");

		}else {
			builder.AddTestDevice("YOUR_IOS_TEST_DEVICE_ID_1");
			builder.AddTestDevice("YOUR_IOS_TEST_DEVICE_ID_2");
			builder.AddTestDevice("YOUR_IOS_TEST_DEVICE_ID_3");
		}
	}
	
	// 全画面広告
	public void ShowInterAd() {
		
		// The count rises on every call, loaded or not; with _INTER_AD_CNT of 6 and a loaded ad,
		// calls 6, 12 and 18 show it.
		_interCnt++;
		if (_interAd == null || !_interAd.IsLoaded()) {
			
			// おかしなことになっていたら、もう一度削除して生成しなおす
			if (_interAd != null && !_interAd.IsLoaded()) {
				_interAd.Destroy();
			}
			Debug.Log("AdMob 全画面広告の準備ができていない");
			RequestInterAd();
			
		}else if (_interCnt % _INTER_AD_CNT == 0) {
			_interAd.Show();
		}
	}
}
