// Stand-ins for two device plug-ins: the installed-package check (nothing is installed unless a
// test puts a package in Installed) and the native alert (recorded, never shown).
using System.Collections.Generic;
using UnityEngine;

public class InstallCheckPlugin : MonoBehaviour
{
	public static readonly HashSet<string> Installed = new HashSet<string>();
	public bool isInstalled(string package) { return Installed.Contains(package); }
}

public static class NativeAlertObject
{
	public static readonly List<string> Shown = new List<string>();
	public static void ShowAlert(string message) { Shown.Add(message); Engine.Print("alert " + message); }
}
