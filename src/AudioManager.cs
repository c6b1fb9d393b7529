/*
 * Keeps one persistent object, created before the first scene loads, that loads every asset under
 * Resources/Sound into a dictionary keyed by clip name. Each public method maps a game event to a
 * fixed clip name and plays it through SoundUtil. SoundUtil uses one AudioSource with PlayOneShot,
 * so sounds can overlap.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour {
	
	// AudioManager
	private static AudioManager _audioManager;

	// Audio
	private static AudioSource _audio;

	// サウンドリスト
	private Dictionary<string, AudioClip> _soundDict;
	
	// 初期化処理
	[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
	static void CreateInstance() {
		
		// 初期化処理
		var audioManager = new GameObject("AudioManager", typeof(AudioManager));
		if (audioManager == null) {
			Debug.Log("AudioManager 初期化失敗");
		}
	}

	// インスタンスの取得
	public static AudioManager GetInstance() {
		return _audioManager;
	}
	
	// AudioManagerが生成された際の処理
	private void Awake() {
		
		// 既にインスタンスが生成されていた場合は何もしない
		if (_audioManager != null) {
			// A later instance returns before registering, so the first one's source and clips
			// stay in use.
			return;
		}
		
		// インスタンス
		_audioManager = this;
		
		// AudioManagerの破棄をしない
		DontDestroyOnLoad(_audioManager);
		
		// AudioSouce
		_audio = gameObject.AddComponent<AudioSource>();
		
		// サウンドリスト
		_soundDict = new Dictionary<string, AudioClip>();
		var array = Resources.LoadAll("Sound");
		// Each asset is cast to AudioClip, so anything else in the folder throws; a repeated name
		// keeps the last clip loaded.
		foreach (AudioClip audio in array) {
			_soundDict[audio.name] = audio;
		}
	}
	
	// ボタンが押された際のSE
	public void SoundBtn() {
		SoundUtil("cursor27");
	}
	
	// クリアした際のSE
	public void SoundClear() {
		SoundUtil("power32");
	}

	// 失敗した際のSE
	public void SoundMiss() {
		SoundUtil("fm007");
	}
	
	// カウントダウン
	public void SoundClap() {
		SoundUtil("Clapping_short");
	}

	// スイング素早い
	public void SoundMoveShort() {
		SoundUtil("swing30_a");
	}
	
	// スイングゆっくり
	public void SoundMoveLong() {
		SoundUtil("swing31_a");
	}
	
	// かち
	public void SoundMoveSlow() {
		SoundUtil("kachi04");
	}
	
	// ひっくり反し
	public void SoundFlip() {
		SoundUtil("swing30_b");
	}

	// ボールの飛ぶ音
	public void SoundBall() {
		SoundUtil("ball");
	}
	
	// 効果音の再生
	private void SoundUtil(string str) {
		// An unknown name throws KeyNotFoundException.
		_audio.PlayOneShot(_soundDict[str]);
	}
}
