/*
 * Shares to social networks through SocialConnector. KitouShare checks network reachability and
 * posts a fixed hashtag with the store link, while AmidaShare captures a screenshot and shares it
 * with the message and link. ScreenCapture only takes a screenshot, holding game time still while
 * it waits.
 */
using UnityEngine;
using System.Collections;
using SocialConnector;

public class SNSAssistant : MonoBehaviour
{
    public static SNSAssistant main = null;
    
	public string KITOU_SHARE_KEY = "KITOU_KEY";


	void Awake()
	{
		main = this;
	}

	void Update()
	{
	}


	//アプリのURL
	string OnyankoPonURL
	{
		get
		{
			//ストアのアプリURL
			return "https://play.google.com/store/apps/details?id=com.Telvato.PokoPokoPon";
		}
	}
    
    // SNS 用スクショデータ
    string ImageName
    {
        get{ return "SSimage.png"; }
    }

    string imagePath
    {        
        get
        {
            // Built from the same file name passed to CaptureScreenshot, so ShareCoroutine can
            // attach the captured image.
            return Application.persistentDataPath + "/" + ImageName;
        }
    }
    
    //お手伝い文言
    public void AmidaShare(string _message)
    {
        StartCoroutine(ShareCoroutine(_message, OnyankoPonURL));
    }


	//初期化用のメソッド
	public void ResetKitouReward()
	{
		//回数のコマンド
		PlayerPrefs.SetInt(KITOU_SHARE_KEY, 0);//リザルト画面のキー
	}
	
    // おうちシェア用
    public void KitouShare () {

        //ネットワークの接続確認
        switch (Application.internetReachability)
        {
            // Without a connection the check page is shown and nothing is shared; the other
            // reachability states continue.
            case NetworkReachability.NotReachable:
                UIAssistant.main.ShowPage("PingCheck");
                return;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                Debug.Log("キャリアデータネットワーク経由で到達可能");
                break;
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                Debug.Log("Wifiまたはケーブル経由で到達可能");
                break;
        }

		//ツイート文章
        string _message = "#おにゃんこポン祈祷";

		//ツイート
		SocialConnector.SocialConnector.Share(_message, OnyankoPonURL);
    }


    // スクショを撮る
    public void ScreenCapture()
    {
        StartCoroutine(ScreenCaptureCoroutine());
    }

    IEnumerator ScreenCaptureCoroutine()
    {  
        Application.CaptureScreenshot(ImageName);
        // The current time scale is saved so it can be restored after the pause.
        float timeScale = Time.timeScale;

        Time.timeScale = 0.0f;
        yield return new WaitForEndOfFrame();

        // Game time stands still at timeScale 0, so the second is waited in real time.
        for (float end = Time.realtimeSinceStartup + 1.0f; Time.realtimeSinceStartup < end; ) yield return null;

        Time.timeScale = timeScale;
    }

    // スクショを撮ってシェア
    public IEnumerator ShareCoroutine(string _message, string _url)
    {   
        // スクショ
        Application.CaptureScreenshot(ImageName);

        //Twitter/Facebook共通：文字列と画像を保存して取り出す機能
        yield return new WaitForEndOfFrame();

        // The end-of-frame wait plus one second give the screenshot time to be written before
        // Share reads imagePath.
        yield return new WaitForSeconds(1.0f);

         //Twitter/Facebook共通：ソーシャル機能を使って共有
        SocialConnector.SocialConnector.Share(_message, _url, imagePath);
    }
}
