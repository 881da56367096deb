/*
 * Builds a tweet from server text. sendTwitter posts com 0 and the stored best score, waits for
 * the reply, then opens the tweet intent page with the URL-escaped reply as its text.
 */
using UnityEngine;
using System.Collections;

public class TwitterBtn : MonoBehaviour {
    public TwitterBtn(){}
    // Use this for initialization
    void start () {	
	}
    void SendTwitterBtn(){StartCoroutine("sendTwitter");}
        public IEnumerator sendTwitter()
    {
        string getMessageUrl = "http://game-server.example/prison/twitter/str_a.php";     
                WWWForm form = new WWWForm();
                form.AddField("com",0);
                form.AddField("point",PlayerPrefs.GetInt("MyScore"));
                WWW www = new WWW(getMessageUrl,form);  
                yield return www;       
                Debug.Log(www.text);
                    string myFormat = "https://twitter.com/intent/tweet?&text={0}";
                    // The reply body is used as-is, so whatever comes back becomes the tweet text.
                    string url = string.Format (myFormat, WWW.EscapeURL(www.text));           
                    Application.OpenURL(url);    
    }
}
