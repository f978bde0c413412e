/*
 * Loads the "game" scene asynchronously at start, showing progress as a percentage label and
 * slider each frame until done.
 */
using UnityEngine;
using System.Collections;

public class LoadingGm : MonoBehaviour
{
	
	public UISlider ScriptPercent;
	public UILabel textScript;
	AsyncOperation async;
	bool IsLoadGame;
	
	public IEnumerator StartLoad(string strSceneName)
	{
		// The flag ignores later calls, so only one load starts.
		if(!IsLoadGame)
		{
			IsLoadGame = true;
			AsyncOperation async = Application.LoadLevelAsync(strSceneName);

			while (!async.isDone)//当场景没有加载完毕
			{
				// For example, progress 0.456 shows "46".
				textScript.text = Mathf.RoundToInt(async.progress * 100).ToString();
				Debug.Log("progress:" + async.progress);
                
				ScriptPercent.value = async.progress;
				
				yield return true;//可以理解为return；并记住下次从此地开始执行
				
			}
		}
	}
	
	void Start()
	{
		StartCoroutine("StartLoad","game");
	}
	void Update()
	{
	
	}
}
