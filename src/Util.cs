/// <summary>
/// Shared constants: PlayerPrefs key names, the stage count, and debug switches that AdManager and
/// CanvasBase compare with 0 or 1.
/// </summary>
public static class Util {
	
	// PlayerPrefsに保存する際のキー
	public const string DB_MAX_STAGE_NO = "DB_MAX_STAGE_NO";
	public const string DB_HELP_LAYER = "DB_HELP_LAYER";
	
	// 最大ステージ数
	public const int MAX_STAGE = 20;

	// 開発中は0を指定
	public static readonly int DEBUG_SELECT = 0;
	
	// デバッグ用フラグ
	public static readonly int DEBUG_CLEAR = 0;
	public static readonly int DEBUG_AD = 0;
	public static readonly int DEBUG_AD_TEST = 0;
}
