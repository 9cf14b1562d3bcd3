/*
 * Keeps one persistent object that asks a remote endpoint for a list of icon file names, downloads
 * each named image as a texture, and on a click requests a destination address and opens it. Awake
 * makes the first instance the static singleton, which the static GetIconList and ClickIcon go
 * through. The name list and the texture list share indexes, and the index passed to ClickIcon
 * selects an entry in the name list. m_load stays false until every download has been tried.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;

public class MelletiaIcon : MonoBehaviour {
	
	/* Prope管理用インスタンス */
	private static MelletiaIcon s_instance;
	
	/* アイコン系 */
	private List<Texture2D> m_IconList;
	private List<string> m_IconListName;
	/// <summary>
	/// Sent as the version parameter in both the list and the redirect requests.
	/// </summary>
	private static string s_version_id = "1";
	
	/* Melletia UID */
	private int m_melletia_appli_uid;
	
	/* 読み込み完了フラグ(false=読み込み中|true=読み込み済み) */
	private bool m_load = false;
	
	public static string GetMelletiaIconTopURL() {
		return "http://ads.example/ad_icon/";
	}
	
	/* オブジェクト構築 */
	void Awake () {
		// 存在しなければ、インスタンスを登録する
		if (null == s_instance) {
			// Only the first instance is kept across scene loads; later ones destroy their own
			// game object.
			s_instance = this;
			
			// シーン間でオブジェクトを維持するための処理を追加
			DontDestroyOnLoad(gameObject);
		}
		// 既にインスタンスが登録されているので、自身を破棄(１シーンに複数作りも自身を破棄)
		else if (this != s_instance) {
			Destroy(gameObject);
		}
		
		// The app id is read once here and reused in both query strings.
		m_melletia_appli_uid = MelletiaBannerViewIni.m_IniMelletiaAppliID;
		
		// Loading starts as soon as the object exists, so GetIconList returns null until the
		// coroutine finishes.
		StartCoroutine("IconUpdate");
	}
	
	/* 更新処理 */
	void Update () {
	}
	
	/* アイコン付きならアイコンリストを返す */
	public static Texture2D[] GetIconList() {
		if(s_instance == null) {
			return null;
		}
		if(s_instance.m_load == false) {
			return null;
		}
		// Returns a new array; entries are null where a download failed, so positions still match
		// the name list.
		return s_instance.m_IconList.ToArray();
	}

	/* アイコン選択時のイベント処理 */
	public void clickIcon(int a_id) {
		try{
			StartCoroutine("JumpStore", a_id);
		}
		catch{ }
	}
	/* アイコン選択時のイベント処理 */
	public static void ClickIcon(int a_id) {
		if(s_instance != null) {
			s_instance.clickIcon(a_id);
		}
	}
	
	/* プロペ用の固有コードを取得 */
	public static string GetDeviceUniqueIdentifier() {
		try {
			return SystemInfo.deviceUniqueIdentifier;
		}
		catch {
			// On failure this fixed text is sent as the key parameter instead.
			return "Error:deviceUniqueIdentifier";
		}
	}
	
	/* 端末識別用のコードを取得 */
	public static string Target() {
		return "android";
	}
	
	/* アイコン更新処理 */
	IEnumerator IconUpdate () {
		/* 読み込みが開始 */
		m_load = false;
		
		int aplliid = m_melletia_appli_uid;
		String key = GetDeviceUniqueIdentifier();
		String version = s_version_id;
		String aplliLang = Application.systemLanguage.ToString();
		
		String target_text = Target();
		// With version "1" and an English system, the query ends with
		// "&version=1&appliid=<id>&target=android&lange=English".
		String listurl = GetMelletiaIconTopURL() + "ad_icon.php?"+"key="+key+"&version="+version+"&appliid="+aplliid+"&target="+target_text+"&lange="+aplliLang;
		WWW wwwlistFile = new WWW(listurl);
		yield return wwwlistFile;
		// A failed list request ends the coroutine with m_load still false, so GetIconList keeps
		// returning null.
		if (!string.IsNullOrEmpty (wwwlistFile.error)) {
			yield break;
		}
		
		m_IconListName = new List<string> ();
		String data = wwwlistFile.text;
		var file = new StringReader(data);
		string line = null;
		// Each response line is one image file name, and its order fixes the icon's index.
		while ((line = file.ReadLine()) != null) {
			m_IconListName.Add(line);
		}
		file.Close();
		
		/* アイコンファイル */
		String filepath = "";
		m_IconList = new List<Texture2D>();
		Texture2D icon = null;
		for (int i=0; i<m_IconListName.Count; i++) {
			filepath = GetMelletiaIconTopURL() + "image/" + m_IconListName[i];
			WWW www = new WWW(filepath);
			yield return www;
			if(string.IsNullOrEmpty(www.error)) {
				if(www.error != null) {
					icon = null;
				}
				else {
					icon = www.texture;
				}
				m_IconList.Add(icon);
			}
			else {
				// A null placeholder keeps texture i aligned with name i.
				m_IconList.Add(null);
			}
		}
		
		
		/* 読み込みが終わった */
		m_load = true;
	}
	
    /* ファイルの書き込み */
    public void write(string filename, byte[] bytes) {
        string file_url = GetCachePath();
        File.WriteAllBytes(file_url + "/" + filename, bytes);
        return;
    }   
	
    /* キャッシュフォルダを取得する */
    private static string GetCachePath() {
        string path = string.Empty;
        // Files go in an "Ad" folder under the temporary cache path, and the folder is created on
        // first use.
        path = Application.temporaryCachePath + "/Ad/";
        
        /* ディレクトリが無い場合は、作成する */
        if (!Directory.Exists(path)) {
            Directory.CreateDirectory(path);
        }
        return path;
    }
	
    /* キャッシュフォルダを取得する */
    private string GetCachePathWWW() {
        string path = string.Empty;
        path = "file://" + GetCachePath();
        return path;
    }
	
	/* プロペのストアへ移動 */
	IEnumerator JumpStore(int a_id) {
		int aplliid = m_melletia_appli_uid;
		int click_id = a_id;
		String key = GetDeviceUniqueIdentifier();
		String version = s_version_id;
		String displayname = string.Empty;
		for(int ii = 0;ii < m_IconListName.Count; ii++) {
			// Names are joined with a trailing comma, so "a.png" and "b.png" give "a.png,b.png,".
			displayname = displayname + m_IconListName[ii] + ",";
		}
		String clickfilename = m_IconListName[click_id];
		String aplliLang = Application.systemLanguage.ToString();
		
		String target_text = Target();
		
		String jumpurl = GetMelletiaIconTopURL() + "ad_icon_rediect.php?"+"key="+key+"&version="+version+"&appliid="+aplliid+"&displayname="+displayname+"&lange="+aplliLang+"&target="+target_text+"&clickname="+clickfilename;
		WWW www = new WWW(jumpurl);
		yield return www;
		if(string.IsNullOrEmpty(www.error)) {
			// The response body itself is opened as the destination address.
			Application.OpenURL(www.text);
		}
		else {
			// If the request fails, a fallback page is chosen by system language.
			if(isJapanese()) {
				Application.OpenURL ("http://home.example/index_j.html");
			}
			else {
				Application.OpenURL ("http://home.example/");
			}
		}
		yield break;
	}
	
	/* 言語が日本語なのか判定する */
	public static bool isJapanese(){
		if(Application.systemLanguage.ToString() == "Japanese"){
			return true;
		}
		else {
			return false;
		}
	}
}
