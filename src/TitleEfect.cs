/*
 * Loops three tween animations on the title sprites. One rocks in rotation, one bobs up and down
 * by 10 units, and one pulses in scale between 0.8 and 1.
 */
using UnityEngine;

public class TitleEfect : MonoBehaviour {
	public tk2dSprite[]	ManSprite;
	public bool[]		EffectFlg;

	void Start () {
		ManEffect1();
		ManEffect2();
		ManEffect3();
	}
	
	void ManEffect1()
	{
		// Each tween's onComplete flips the flag and calls the method again, so the motion
		// alternates forever. The flag changes only when a tween ends, so only one branch runs per
		// call.
		if(!EffectFlg[0]){
			Go.to(ManSprite[0].transform, 0.5f, new GoTweenConfig().rotation(new Vector3(0, 0, 1), false).onComplete(c => { EffectFlg[0] = true; ManEffect1();}));
		}
		if(EffectFlg[0]){
			Go.to(ManSprite[0].transform, 0.5f, new GoTweenConfig().rotation(new Vector3(0, 0, -1), false).onComplete(c => { EffectFlg[0] = false; ManEffect1();}));
		}
	}
	
	void ManEffect2()
	{
		if(!EffectFlg[1]){
			// The target is read from the current position, so each leg moves 10 units from
			// wherever the last one ended.
			Go.to(ManSprite[1].transform, 0.8f, new GoTweenConfig().position(new Vector3(ManSprite[1].transform.position.x, ManSprite[1].transform.position.y+10, ManSprite[1].transform.position.z), false).onComplete(c => { EffectFlg[1] = true; ManEffect2();}));
		}
		if(EffectFlg[1]){
			Go.to(ManSprite[1].transform, 0.8f, new GoTweenConfig().position(new Vector3(ManSprite[1].transform.position.x, ManSprite[1].transform.position.y-10, ManSprite[1].transform.position.z), false).onComplete(c => { EffectFlg[1] = false; ManEffect2();}));
		}
	}
	
		void ManEffect3()
	{
		if(!EffectFlg[2]){
			Go.to(ManSprite[2].transform, 0.5f, new GoTweenConfig().scale(new Vector3(0.8f, 0.8f, 1), false).onComplete(c => { EffectFlg[2] = true; ManEffect3();}));
		}
		if(EffectFlg[2]){
			Go.to(ManSprite[2].transform, 0.5f, new GoTweenConfig().scale(new Vector3(1.0f, 1.0f, 1), false).onComplete(c => { EffectFlg[2] = false; ManEffect3();}));
		}
	}
}
