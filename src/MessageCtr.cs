/*
 * Shows a message banner that bounces down from y 525 to 275 over 0.3 seconds, holds, then slides
 * back up in 0.1 seconds, reusing one TweenPosition for both moves.
 */
using UnityEngine;
using System.Collections;

public class MessageCtr : MonoBehaviour
{

    TweenPosition tw;
    UILabel label;

	// Use this for initialization
	void Start () {

        tw = GetComponent<TweenPosition>();
        label = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void ShowMessage(string message)
    {
        // An earlier message's coroutine would slide this one away early.
        StopAllCoroutines();
        StartCoroutine(ShowMessageExc(message));
    }
    IEnumerator ShowMessageExc(string message)
    {
        label.text = message;
        tw.from = new Vector3(0, 525);
        tw.to = new Vector3(0, 275);
        tw.method = UITweener.Method.BounceOut;
        tw.duration = 0.3f;
        UItweenResetStart(tw);

        // Waits the 0.3 second drop plus one second on screen, 1.3 seconds in all.
        yield return new WaitForSeconds(tw.duration+1);
        tw.from =new Vector3(0, 275);
        tw.to = new Vector3(0, 525);
        tw.method = UITweener.Method.Linear;
        tw.duration = 0.1f;
        UItweenResetStart(tw);
    }
    private void UItweenResetStart(UITweener tw)
    {
        
        tw.ResetToBeginning();
        tw.enabled = true;
        tw.PlayForward();
    }
}
