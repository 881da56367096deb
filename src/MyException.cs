using UnityEngine;

//表示とタップ判定をまとめて切り替える
public class MyException {
	public static void Enable(GameObject Obj)	{ Switch(Obj, true); }
	public static void Enable(Component Obj)	{ Switch(Obj.gameObject, true); }
	public static void Disable(GameObject Obj)	{ Switch(Obj, false); }
	public static void Disable(Component Obj)	{ Switch(Obj.gameObject, false); }

	static void Switch(GameObject Obj, bool On)
	{
		if(Obj.renderer)
		{
			Obj.renderer.enabled = On;
		}
		if(Obj.collider)
		{
			Obj.collider.enabled = On;
		}
		if(Obj.GetComponent<UISprite>())
		{
			Obj.GetComponent<UISprite>().enabled = On;
		}
	}
}
