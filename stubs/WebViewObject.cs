// Stand-in for the web view plug-in (a device): it records the page it was given, its margins and
// whether it is shown.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public string Url;
	public bool Visible;
	public int[] Margins;

	public void Init(Action<string> cb) { }
	public void LoadURLWithData(string url) { Url = url; Engine.Print("web view loads " + url); }
	public void SetMargins(int left, int top, int right, int bottom) { Margins = new[] { left, top, right, bottom }; }
	public void SetVisibility(bool v) { Visible = v; Engine.Print("web view " + (v ? "shown" : "hidden")); }
}
