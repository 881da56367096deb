using UnityEngine;
using System.Collections;
using System.Globalization;
using System.Xml;

//設定XMLをサーバーから取ってきてPlayerPrefsに入れる（TitleManagerのLoadingXmlから）
public class LoadXml : MonoBehaviour {
	string XmlUrl = "http://game-backend.example/jinan/setting.xml";

	IEnumerator LoadingXml()
	{
		WWW www = new WWW(XmlUrl);
		yield return www;
		XmlDocument xml = new XmlDocument();
		xml.LoadXml(www.text);
		// Each key is stored with the type the scripts read it with.
		foreach(XmlNode node in xml.SelectNodes("/setting/*"))
		{
			switch(node.Name)
			{
				case "actadRate":
				case "toolpos":
				case "cursorpos":
					PlayerPrefs.SetInt(node.Name, int.Parse(node.InnerText));
					break;
				case "WebDpiRatio":
					PlayerPrefs.SetFloat(node.Name, float.Parse(node.InnerText, CultureInfo.InvariantCulture));
					break;
				default:
					PlayerPrefs.SetString(node.Name, node.InnerText);
					break;
			}
		}
	}
}
