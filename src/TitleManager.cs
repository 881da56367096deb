/*
 * Starts the title scene. Unless TestMode is set, it asks LoadXml to load XML, seeds PlayerPrefs
 * defaults, and posts the player's id and score. It may also show an alert, and may show an ad
 * window when a promoted app is not installed. GoAlpha0 and GoAlpha255 fade a sprite's alpha out
 * or in over time and then run a callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TitleManager : MonoBehaviour {
	public GameObject	LoadXml;						//XMLを取得してくるゲームオブジェクト
	public bool			alreadyDisplayed = false;
	
	private InstallCheckPlugin	ic;
	private string				url;
	
	public GameObject AdView;
	public GameObject AdWindowBg;	
	public bool	TestMode;

	void Awake() {
		if(!TestMode){ LoadXml.SendMessage("LoadingXml");}
	}

	void Start () {
		if(!TestMode){
			StartCoroutine(boot());
			
			//PlayerPrefsにKeyが存在しなければ初期値を入れる
			if(!PlayerPrefs.HasKey("MyScore"))		{ PlayerPrefs.SetInt("MyScore", 0);	}
			if(!PlayerPrefs.HasKey("myHash"))		{
				// Random.Range with ints excludes the upper bound, so the id falls between
				// 111111111 and 999999998.
				int iRnd = UnityEngine.Random.Range(111111111, 999999999);
				PlayerPrefs.SetInt("myHash", iRnd);
			}
			if(!PlayerPrefs.HasKey("os"))			{ PlayerPrefs.SetInt("os", 1);	}		//Android
					
			if(PlayerPrefs.HasKey("myHash")){ StartCoroutine(logToServer()); }	
			// Range(0,100) gives 0 to 99, so the alert shows on about 10 in 100 visits to the
			// Title scene.
			if(Application.loadedLevelName == "Title" && UnityEngine.Random.Range(0,100) < 10){ NativeAlertObject.ShowAlert("aid=YOUR_APP_ID"); }
		}
		AudioController.PlayMusic("タイトル_ループ");
	}

	public IEnumerator boot(){
		yield return new WaitForSeconds(0.3f);
		// actadRate is a chance out of 10: with a rate of 3, the values 0, 1 and 2 pass, so about
		// 30% of boots continue.
		if(UnityEngine.Random.Range(0, 10) < PlayerPrefs.GetInt("actadRate")){
			InstallCheck();
			// The ad window appears only when the package in actadPackage is not installed, and
			// only after a further 2 seconds.
			if (!ableDisplay())
			{
				yield return new WaitForSeconds(2.0f);
				AdWindowBg.transform.position = new Vector3(12f, 0, -300);
				AdView.SendMessage("AdViewDisp");
			}
		}
	}

	void InstallCheck(){
		url = "http://game-backend.example/jinan/actad.php?os="+PlayerPrefs.GetInt("os")+"&version="+PlayerPrefs.GetString("version");
		ic = gameObject.AddComponent<InstallCheckPlugin>();
	}

	public bool ableDisplay(){
		Debug.Log("ActAd: ========================================="+PlayerPrefs.GetString("actadPackage","-"));
		if (ic.isInstalled(PlayerPrefs.GetString("actadPackage")))
		{
			Debug.Log("ActAd: already installed : package="+PlayerPrefs.GetString("actadPackage"));
			return true;
		}
		return false;
	}
	
	IEnumerator logToServer()
	{
		WWWForm form = new WWWForm();
		form.AddField("myHash", PlayerPrefs.GetInt("myHash"));
		form.AddField("MyScore", PlayerPrefs.GetInt("MyScore"));
		form.AddField("os", PlayerPrefs.GetInt("os"));
		
		WWW www = new WWW("http://game-backend.example/jinan/clear_update.php", form);
		yield return www;
	}
	
	IEnumerator rootcheck()
	{
		// The route-check page opens once: after it, "ic" is set and later calls only log.
		if (PlayerPrefs.HasKey("ic") && PlayerPrefs.HasKey("myHash")) {
			Debug.Log("aso__icOK");
		} else {
			Debug.Log("aso__already");
			PlayerPrefs.SetString("ic", "ok");
			Debug.Log("aso__http://game-backend.example/jinan/routecheck_i.php?myHash="+PlayerPrefs.GetInt("myHash"));
			Application.OpenURL("http://game-backend.example/jinan/routecheck_i.php?myHash="+PlayerPrefs.GetInt("myHash"));
		}
		yield break;
	}

	public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, Action cb) {
		var aTime = 0f; 
		while (aTime < sec) {
			// Halving deltaTime makes the fade take twice sec in real time. Alpha falls from 1
			// to 0.
			aTime += Time.deltaTime / 2f;
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1f - aTime / sec);
			yield return 0;
		}
		if (cb != null) {
			cb();
		}
		yield return 0;
	}
	
	public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, Action cb) {
		var aTime = 0f; 
		while (aTime < sec) {
			// Uses the same halved step as GoAlpha0, so alpha rises from 0 to 1 over twice sec.
			// For example, sec = 1 at 60 fps adds about 0.0083 per frame and takes about 120
			// frames.
			aTime += Time.deltaTime / 2f;
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime/sec);
			yield return 0;
		}
		if (cb != null) {
			cb();
		}
		yield return 0;
	}
}
