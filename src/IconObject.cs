/*
 * Holds one promotion icon's fields, taken either from a line split on spaces or, for built-in
 * fallback icons, from a store URL alone.
 */
using UnityEngine;

public class IconObject {

	// 設定値
	private string _appId;
	private string _imgUrl;
	private string _storeUrl;
	private string _name;
	private string _new;
	
	// 通常のアイコン用
	public IconObject(string[] param) {
		_appId = param[0];
		_imgUrl = param[1];
		_storeUrl = param[2];
		_name = param[3];
		_new = param[4];
	}
	
	// ローカル時のアイコン
	public IconObject(string storeUrl) {
		_storeUrl = storeUrl;
	}
	
	public string GetAppId() {
		return _appId;
	}
	
	public string GetImgUrl() {
		return _imgUrl;
	}
	
	public string GetStoreUrl() {
		return _storeUrl;
	}	
	
	public string GetName() {
		return _name;
	}
	
	public string GetNew() {
		return _new;
	}
}
