/*
 * Slides a UIGrid of pages sideways one cellWidth per arrow click with a TweenPosition, keeping
 * the grid's x at -cellWidth * selectedItem. Start jumps straight to the saved page, or after a
 * new unlock steps one page right after 0.3 seconds.
 */
using UnityEngine;
using System.Collections;

public class ScrollMg : MonoBehaviour
{
    public UIGrid grid;
    public UIButton leftBtn;
	public UIButton rightBtn;
	

	bool buttonLock=false;
	
	int selectedItem = 1;

	TweenPosition gridtw;
	
    void Start()
    {
		gridtw = grid.GetComponent<TweenPosition>();
		selectedItem = PlayerPrefs.GetInt("lastPlay",1);

		bool newOpen = (PlayerPrefs.GetInt("newOpen",0)==0)?false:true;

		if (!newOpen) {
			Vector3 tmp=grid.transform.localPosition;
			// Example: cellWidth 400 and page 2 place the grid at x -800.
			tmp.x =-grid.cellWidth*selectedItem;
			grid.transform.localPosition =tmp;
		} else {
			StartCoroutine(OpenAni());
		}
    }

	IEnumerator OpenAni()
	{
		// Cleared before the wait so the automatic step happens on this opening only.
		PlayerPrefs.SetInt("newOpen",0);
		Vector3 tmp=grid.transform.localPosition;
		tmp.x =-grid.cellWidth*selectedItem;
		grid.transform.localPosition =tmp;

		yield return new WaitForSeconds(0.3f);
		RightClick ();
	}
    // Update is called once per frame
    void Update()
    {
    }
    
	IEnumerator ButtonUnLock(){
		
		// Keeps clicks ignored for the tween's own duration.
		yield return new WaitForSeconds(gridtw.duration);
		buttonLock=false;
	}

    public void LeftClick()
    {
	
		if(buttonLock)return;
		Vector3 tmp=grid.transform.localPosition;

		// Steps left only while the grid is right of its first page at x 0.
		if (tmp.x < 0)
        {
			leftBtn.GetComponent<AudioSource>().Play();
			selectedItem-=1;
			gridtw.from=tmp;
			gridtw.to=new Vector3(tmp.x+grid.cellWidth,tmp.y);
			buttonLock=true;
			UItweenResetStart(gridtw);
			ArrowBtnCtr();
			StartCoroutine(ButtonUnLock());


        }
    }
	
    public void RightClick()
    {
		if(buttonLock)return;
		// Leftmost grid position: 8 children of width 400 give -2800, so a right step is allowed
		// only while x is above it.
		float targetV= -((grid.transform.childCount-1)*grid.cellWidth);
        Vector3 tmp=grid.transform.localPosition;

		if (targetV<tmp.x)
        {
			rightBtn.GetComponent<AudioSource>().Play();
			selectedItem+=1;
			gridtw.from=tmp;
			gridtw.to=new Vector3(tmp.x-grid.cellWidth,tmp.y);
			buttonLock=true;
			UItweenResetStart(gridtw);
			ArrowBtnCtr();
			StartCoroutine(ButtonUnLock());

        }
    }
	
	void ArrowBtnCtr()
	{
		leftBtn.isEnabled = true;
		rightBtn.isEnabled = true;
		if (selectedItem == 0)
			leftBtn.isEnabled=false;
		if (selectedItem == grid.transform.childCount-1)
			rightBtn.isEnabled = false;
	}

    public void StartClick()
    {
    }


	private void UItweenResetStart(UITweener tw)
	{
		
		tw.ResetToBeginning();
		tw.enabled = true;
		tw.PlayForward();
	}
}
