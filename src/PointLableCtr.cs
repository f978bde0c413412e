/*
 * Handles a scored point: PointShow raises the saved "avoidCnt" count and reports an achievement
 * when it hits one of the exact thresholds. For a score of exactly 30, 50 or 100, pointCheck
 * reports the matching per-mode achievement once, remembering it in PlayerPrefs. Then PointShowExc
 * pops the score label up and back down.
 */
using UnityEngine;
using System.Collections;

public class PointLableCtr : MonoBehaviour {

    TweenScale scaleTw;
    UILabel label;

    /// <summary>
    /// Rows are the 30, 50 and 100 point tiers and columns modes 1 to 6; entries are passed to
    /// _GM.Achievement.
    /// </summary>
    string[,] clearCode = new string[3,6];



	// Use this for initialization
	void Start () {

        label = GetComponent<UILabel>();
        scaleTw = GetComponent<TweenScale>();

        clearCode[0, 0] = "ACHIEVEMENT_ID_30PT_MODE1";//30 pt 1
        clearCode[0, 1] = "ACHIEVEMENT_ID_30PT_MODE2";//30 pt 2
        clearCode[0, 2] = "ACHIEVEMENT_ID_30PT_MODE3";//30 pt 3
        clearCode[0, 3] = "ACHIEVEMENT_ID_30PT_MODE4";//30 pt 4
        clearCode[0, 4] = "ACHIEVEMENT_ID_30PT_MODE5";//30 pt 5
        clearCode[0, 5] = "ACHIEVEMENT_ID_30PT_MODE6";//30 pt 6

        clearCode[1, 0] = "ACHIEVEMENT_ID_50PT_MODE1";//50 pt 1
        clearCode[1, 1] = "ACHIEVEMENT_ID_50PT_MODE2";//50 pt 2
        clearCode[1, 2] = "ACHIEVEMENT_ID_50PT_MODE3";//50 pt 3
        clearCode[1, 3] = "ACHIEVEMENT_ID_50PT_MODE4";//50 pt 4
        clearCode[1, 4] = "ACHIEVEMENT_ID_50PT_MODE5";//50 pt 5
        clearCode[1, 5] = "ACHIEVEMENT_ID_50PT_MODE6";//50 pt 6

        clearCode[2, 0] = "ACHIEVEMENT_ID_100PT_MODE1";//100 pt 1
        clearCode[2, 1] = "ACHIEVEMENT_ID_100PT_MODE2";//100 pt 2
        clearCode[2, 2] = "ACHIEVEMENT_ID_100PT_MODE3";//100 pt 3
        clearCode[2, 3] = "ACHIEVEMENT_ID_100PT_MODE4";//100 pt 4
        clearCode[2, 4] = "ACHIEVEMENT_ID_100PT_MODE5";//100 pt 5
        clearCode[2, 5] = "ACHIEVEMENT_ID_100PT_MODE6";//100 pt 6
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void PointShow(int point)
    {

        // A missing count reads as 0, so the first call stores 1. Thresholds match by equality,
        // and each is reached once because the count only rises.
        int avoidCnt = PlayerPrefs.GetInt("avoidCnt");
        int type = PlayerPrefs.GetInt("type");
        avoidCnt=avoidCnt+1;

        if (avoidCnt == 50)
            _GM.Achievement("ACHIEVEMENT_ID_AVOID_50");
        else if (avoidCnt == 100)
            _GM.Achievement("ACHIEVEMENT_ID_AVOID_100");
        else if (avoidCnt == 1000)
            _GM.Achievement("ACHIEVEMENT_ID_AVOID_1000");
        else if (avoidCnt == 5000)
            _GM.Achievement("ACHIEVEMENT_ID_AVOID_5000");
        else if (avoidCnt == 10000)
            _GM.Achievement("ACHIEVEMENT_ID_AVOID_10000");
        else if (avoidCnt== 100000)
            _GM.Achievement("ACHIEVEMENT_ID_AVOID_100000");
        else if (avoidCnt == 1000000)
            _GM.Achievement("ACHIEVEMENT_ID_AVOID_1000000");
        
        PlayerPrefs.SetInt("avoidCnt", avoidCnt);

        // type - 1 turns the saved mode 1 to 6 into column 0 to 5.
        if (point == 30)
        {
            pointCheck(0, type-1);
        }
        else if (point == 50)
        {
            pointCheck(1, type-1);
        }
        else if (point == 100)
        {
            pointCheck(2, type-1);
        }
        
        StartCoroutine(PointShowExc(point));
    }

    void pointCheck(int pointType,int gameIdx)
    {
        // Key like "1clear2" for the 50 point tier in mode 3; setting it to 1 stops the same
        // achievement from being reported again on this device.
        string key = string.Format("{0}clear{1}", pointType, gameIdx);
        int val = PlayerPrefs.GetInt(key);
        
        if (val == 0)
        {
            _GM.Achievement(clearCode[pointType, gameIdx]);
            PlayerPrefs.SetInt(key, 1);
        }
       
    }

    IEnumerator PointShowExc(int point)
    {
        label.text = point.ToString();
        // Scales the label from 0 to 4 in 0.1 seconds, holds 0.1 seconds, then shrinks it back to
        // 0.
        scaleTw.from = new Vector3(0, 0);
        scaleTw.to = new Vector3(4, 4);
        scaleTw.duration = 0.1f;
        scaleTw.method = UITweener.Method.EaseOut;
        UItweenResetStart(scaleTw);
        yield return new WaitForSeconds(scaleTw.duration+ 0.1f);
        scaleTw.from = new Vector3(4, 4 );
        scaleTw.to = new Vector3(0, 0);
        scaleTw.duration = 0.1f;
        scaleTw.method = UITweener.Method.EaseIn;
        UItweenResetStart(scaleTw);
        yield return new WaitForSeconds(scaleTw.duration);
    }
    private void UItweenResetStart(UITweener tw)
    {
        tw.ResetToBeginning();
        tw.enabled = true;
        tw.PlayForward();
    }
}
