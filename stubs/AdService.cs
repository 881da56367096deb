// Stand-ins for the ad service: the banner manager, the rectangle ad and the act-ad view. They
// keep which ad is shown, print each change, and nothing else.
using System.Collections.Generic;
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public readonly HashSet<string> Shown = new HashSet<string> { "Banner", "Icon" };
	public int SceneMoves;

	void Show(string ad, bool on) { if (on ? Shown.Add(ad) : Shown.Remove(ad)) Engine.Print((on ? "ad shown " : "ad hidden ") + ad); }
	public void AdShowBanner() { Show("Banner", true); }
	public void AdHideBanner() { Show("Banner", false); }
	public void AdShowBanner2() { Show("Banner2", true); }
	public void AdHideBanner2() { Show("Banner2", false); }
	public void AdShowBigBanner() { Show("BigBanner", true); }
	public void AdHideBigBanner() { Show("BigBanner", false); }
	public void AdShowIcon() { Show("Icon", true); }
	public void AdHideIcon() { Show("Icon", false); }
	public void SceanMove() { SceneMoves++; }
}

public class Rectangle : MonoBehaviour
{
	public bool On;
	public void CollOn() { On = true; }
	public void CollOff() { On = false; }
}

public class ActAdView : MonoBehaviour
{
	public bool Displayed;
	void AdViewDisp() { Displayed = true; Engine.Print("act-ad shown"); }
}
