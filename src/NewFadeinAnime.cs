using UnityEngine;
using System.Collections;

//暗転してからステージマネージャのSceneMoveへ 1:リトライ 2:次へ 3:エンディング
public class NewFadeinAnime : MonoBehaviour {
	public StageManager SM;

	IEnumerator Fadeout(int ClearNum)
	{
		tk2dSprite FadeSprite = GetComponent<tk2dSprite>();
		float aTime = 0f;
		while(aTime < 1f)
		{
			aTime += Time.deltaTime * 2;
			FadeSprite.color = new Color(FadeSprite.color.r, FadeSprite.color.g, FadeSprite.color.b, aTime);
			yield return 0;
		}
		SM.SendMessage("SceneMove", ClearNum);
	}
}
