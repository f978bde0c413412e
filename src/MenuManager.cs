/*
 * Builds the mode-selection menu as eight slide pages under root: a description page, six mode
 * pages and an ending page. Awake loads the saved sound and touch settings into static fields, and
 * shows the achievement and leaderboard buttons only for a signed-in Social user. Start wires the
 * settings panel, caches the audio sources, builds each page as unlocked or locked against the
 * saved "open" stage, and shows the last played page. LeftClick and RightClick call ShowItem
 * before changing selectedItem, because ShowItem treats selectedItem as the page leaving and its
 * argument as the page arriving. buttonLock ignores clicks until the slide ends.
 */
using UnityEngine;
using System.Collections;

public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Length in seconds of each page slide; ButtonUnLock and Disable wait this long, so clicks are
    /// accepted again and the old page is hidden only once the slide has ended.
    /// </summary>
    const float tweenDutation = 0.2f;

    public UISlider settingSlider;
    public UIToggle effectToggle;
    public UIToggle bgToggle;

    public UIButton leftBtn;
    public UIButton rightBtn;
    bool buttonLock=false;

    public GameObject root;
    AudioSource locksound;
    AudioSource slideSound;
    AudioSource clickSound;
    AudioSource[] effectAudios;
    AudioSource[] bgAudios;
    
    public UIButton mission;
    public UIButton rank;

    public GameObject settingBtn;
    public GameObject settingCloseBtn;
    public GameObject settingContainer;
    /// <summary>
    /// Static so the game scene can read the settings without a reference to this menu: PlayerGm
    /// checks soundEffect before playing, and PlayerTouchController turns touch into its drag
    /// speed.
    /// </summary>
    public static bool soundEffect = true;
    public static bool soundBg = true;
    public static float touch = 0.5f;

    private AndroidJavaObject _Plugins = null;
    
    bool isNewOpen=false;
    
    /// <summary>
    /// Screen width in the units where the height counts as 800; hidden pages park one width off
    /// screen and every slide covers this distance.
    /// </summary>
    float localScreenWidth;
    float localScreenHeight = 800;
    GameObject[] items;

    /// <summary>
    /// Index into items of the page now on screen, from 0 (description) to 7 (ending).
    /// </summary>
    int selectedItem = 1;
    void Awake()
    {
        // A missing key reads as 1, so effects and music start enabled on a first run.
        soundEffect = (PlayerPrefs.GetInt("effect",1) ==1);
        soundBg = (PlayerPrefs.GetInt("bg", 1) == 1);
        touch = PlayerPrefs.GetFloat("touch", 0.5f);
        
        if (soundBg)
        {
            // Music plays from the main camera's AudioSource, so this sets it on or off before
            // Start runs AudioCtr over all camera sources.
            Camera.main.GetComponent<AudioSource>().enabled = true;
        }
        else
        {
            Camera.main.GetComponent<AudioSource>().enabled = false;
        }

        // Keeps the aspect ratio in a fixed-height space: on a 1280x720 screen, 800 / 720 * 1280
        // gives about 1422.2 units.
        localScreenWidth = localScreenHeight / Screen.height * Screen.width;
        // Handlers are attached only when signed in; otherwise both buttons are hidden and never
        // clicked.
        if (Social.localUser.authenticated)
        {
            mission.gameObject.SetActive(true);
            rank.gameObject.SetActive(true);
            UIEventListener.Get(mission.gameObject).onClick = (go) => {
                Mission();
            };
            UIEventListener.Get(rank.gameObject).onClick = (go) => {
                Rank();
            };
        }
        else
        {
            mission.gameObject.SetActive(false);
            rank.gameObject.SetActive(false);
        }

        // isAndroid is false when _CIGM could not reach the Android activity, which keeps the
        // native call from running off Android.
        if (_CIGM.isAndroid)
        {
            _CIGM._Plugins.Call("AdVisible");
        }
    }

	/// <summary>
	/// Disables the left arrow on page 0 and the right arrow on page 7, which keeps LeftClick and
	/// RightClick from moving selectedItem outside items.
	/// </summary>
	void ArrowBtnCtr()
	{
		leftBtn.isEnabled = true;
		rightBtn.isEnabled = true;
		if (selectedItem == 0)
			leftBtn.isEnabled=false;
		if (selectedItem == 7)
			rightBtn.isEnabled = false;
	}

	public void LeftClick()
	{
		if (buttonLock)
		{
			return;
		}
		
		// The lock is set before the slide starts so a second click during the 0.2 second tween
		// returns early. Example from page 3: ShowItem(2, true) slides page 3 out to the right and
		// page 2 in from the left, and only then does selectedItem become 2.
		buttonLock = true;
		ShowItem (selectedItem - 1,true);
		selectedItem-=1;
		ArrowBtnCtr ();
		
		clickSound.Play ();
		StartCoroutine (ButtonUnLock());
	}

	public void RightClick()
	{
		if (buttonLock) {
			return;
		}
		buttonLock = true;
		ShowItem (selectedItem + 1, true);
		selectedItem+=1;
		ArrowBtnCtr ();
		
		clickSound.Play();
		StartCoroutine(ButtonUnLock());
	}

	/// <summary>
	/// Reopens the arrows one tween length after a click, so a slide is never started while the
	/// previous one is mid-way.
	/// </summary>
	IEnumerator ButtonUnLock()
	{
		yield return  new WaitForSeconds(tweenDutation);
		buttonLock = false;
	}

    /// <summary>
    /// Shared by the open and close buttons, told apart only by whether the clicked object's name
    /// contains "close"; renaming the close button would make it open the panel instead.
    /// </summary>
    void settingShowHide(GameObject obj)
    {
        if (obj.transform.name.Contains("close"))
        {
            settingContainer.SetActive(false);
        }
        else
        {
            settingContainer.SetActive(true);
        }
    }

    /// <summary>
    /// Saves at once and updates the static value; PlayerTouchController reads touch in its Start,
    /// so the change applies from the next game scene.
    /// </summary>
    void SliderChangeValue()
    {
        Debug.Log("SliderChangeValue value:" + settingSlider.value);
        PlayerPrefs.SetFloat("touch", settingSlider.value);
        touch = settingSlider.value;
    }
    void EffectSoundToggle()
    {
        Debug.Log("EffectSoundToggle value:" + effectToggle.value);
        // Stored as 1 or 0 to match the reads in Awake, then AudioCtr reapplies the setting to
        // every cached source.
        PlayerPrefs.SetInt("effect", effectToggle.value ? 1 : 0);
        soundEffect = effectToggle.value;
        AudioCtr();
    }
    void BgSoundToggle()
    {
        Debug.Log("BgSoundToggle value:" + bgToggle.value);
        PlayerPrefs.SetInt("bg", bgToggle.value ? 1 : 0);
        soundBg = bgToggle.value;
        AudioCtr();
    }

    /// <summary>
    /// Switches sources by their enabled flag rather than volume: effects are the sources on this
    /// object, music the sources on the main camera.
    /// </summary>
    void AudioCtr()
    {
        for (var i = 0; i < effectAudios.Length; i++)
        {
            effectAudios[i].enabled = soundEffect;
        }

        for (int i = 0; i < bgAudios.Length; i++)
        {
            bgAudios[i].enabled = soundBg;
        }
    }
	// Use this for initialization
	void Start () {

        UIEventListener.Get(settingBtn).onClick = settingShowHide;
        UIEventListener.Get(settingCloseBtn).onClick = settingShowHide;

        EventDelegate.Add(settingSlider.onChange, SliderChangeValue);//监听滚动条改变值事件  
        EventDelegate.Add(effectToggle.onChange, EffectSoundToggle);//监听复选框改变值事件  
        EventDelegate.Add(bgToggle.onChange, BgSoundToggle);//监听复选框改变值事件 

        // Shows the saved settings in the panel controls.
        settingSlider.value = touch;
        effectToggle.value = soundEffect;
        bgToggle.value = soundBg;
        // The first three AudioSource components on this object are taken as lock, slide and click
        // sounds, so their order on the object must be kept.
        effectAudios = GetComponents<AudioSource>();
        locksound = effectAudios[0];
        slideSound = effectAudios[1];
		clickSound = effectAudios [2];
        bgAudios= Camera.main.GetComponents<AudioSource>();
        AudioCtr();

        // "open" is the highest unlocked mode, defaulting to 1; "lastPlay" picks the first page
        // shown; a nonzero "newOpen" makes the menu slide forward once through OpenAnim.
        int stage = PlayerPrefs.GetInt("open", 1);
        selectedItem = PlayerPrefs.GetInt("lastPlay", 1);
        isNewOpen = (PlayerPrefs.GetInt("newOpen", 0)==0)?false:true;
        
        // Index 0 is the description page, 1 to 6 the mode pages, 7 the ending page.
        items = new GameObject[8];
        items[0] = NGUITools.AddChild(root,LoadPrefab("1001 description"));
        for (int i = 1; i <= 7; i++)
        {
            if(i==7)
                items[i] = NGUITools.AddChild(root, LoadPrefab("1003 ending"));
            else
                items[i] = NGUITools.AddChild(root, LoadPrefab("1002 item"));

            // Child 0 of a page is its unlocked view and child 1 its locked view; only one is
            // active. With stage 3, pages 1 to 3 open and pages 4 to 7 show the lock.
            if (i <= stage)
            {
                string modeLabel="",modeName="",modeDesc="";
                // Copied into a local so each start button's lambda captures its own mode number
                // instead of the loop variable shared by all iterations.
                int type = i;

                GameObject openObj = items[i].transform.GetChild(0).gameObject;
                
                openObj.SetActive(true);
                items[i].transform.GetChild(1).gameObject.SetActive(false);
                switch (i)
                {
                    case 1:
                        modeLabel = "-MOVE ONLY LEFT AND RIGHT-";
                        modeName = "HORIZON MODE";
                        // Mode i shows openScore[i - 1]; the locked view reads openScore[i - 2],
                        // the entry of the previous mode.
                        modeDesc = "BEST SCORE " + _GM.openScore[i - 1] + " POINT\nNEXT MODE TO UNLOCK";
                        break;
                    case 2:
                        modeLabel = "-MOVE ONLY UP AND DOWN-";
                        modeName = "VERTICAL MODE";
                        modeDesc = "BEST SCORE " + _GM.openScore[i - 1] + " POINT\nNEXT MODE TO UNLOCK";
                        break;
                    case 3:
                        modeLabel = "-JUST MOVE FREE-";
                        modeName = "FREE MODE";
                        modeDesc = "BEST SCORE " + _GM.openScore[i - 1] + " POINT\nNEXT MODE TO UNLOCK";
                        break;
                    case 4:
                        modeLabel = "-WALLS SPINING-";
                        modeName = "SPIN MODE";
                        modeDesc = "BEST SCORE " + _GM.openScore[i - 1] + " POINT\nNEXT MODE TO UNLOCK";
                        break;
                    case 5:
                        modeLabel = "-CENTER MOVE WITH A SPIN-";
                        modeName = "MAD MODE";
                        modeDesc = "BEST SCORE " + _GM.openScore[i - 1] + " POINT\nNEXT MODE TO UNLOCK";
                        break;
                    case 6:
                        modeLabel = "-SAVOUR HELL-";
                        modeName = "HELL MODE";
                        modeDesc = "BEST SCORE " + _GM.openScore[i - 1] +" POINT" + "\nLOOK AT THE ENDING";
                        break;
                }
                
                // The ending page has no labels, animation or start button to fill, so only pages
                // 1 to 6 are set up here.
                if (i <= 6)
                {
                    openObj.transform.FindChild("23 ModeLabel").GetComponent<UILabel>().text = modeLabel;
                    openObj.transform.FindChild("24 ModeName").GetComponent<UILabel>().text = modeName;
                    openObj.transform.FindChild("40 desc").GetComponent<UILabel>().text = modeDesc;
                    var img = openObj.transform.FindChild("10 Point").gameObject.AddComponent<Animator>();
                    // Loads the controllers "anim/mode1" to "anim/mode6" from Resources.
                    img.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("anim/mode" + i.ToString());

                    var btn = openObj.transform.FindChild("30 StartBtn").GetComponent<UIButton>();
                    UIEventListener.Get(btn.transform.gameObject).onClick = (go) =>
                    {
                        // The game scene reads "type" as the mode; PlayerTouchController limits
                        // type 1 to horizontal and type 2 to vertical movement.
                        PlayerPrefs.SetInt("type", type);
                        Application.LoadLevel("game");
                    };
                }
            }
            else {
                items[i].transform.GetChild(0).gameObject.SetActive(false);
                GameObject lockObj = items[i].transform.GetChild(1).gameObject;
                lockObj.SetActive(true);
                string lockLabel=string.Empty;
                // Page 1 has no previous mode, so its lock label keeps the prefab's text.
                if (i > 1){
                    lockLabel= "SCORE " + _GM.openScore[i - 2] + " IN PREVIOUS MODE TO UNLOCK";
                    lockObj.transform.FindChild("25 label").GetComponent<UILabel>().text = lockLabel;
                }
                
                
                var anim = lockObj.transform.FindChild("10 Lock").GetComponent<Animator>();
                var btn = lockObj.transform.FindChild("30 LockBtn").GetComponent<UIButton>();
                // A click on a locked page plays the lock sound and sets "action"; StopAnim clears
                // it 0.3 seconds later.
                UIEventListener.Get(btn.transform.gameObject).onClick = (go) =>
                {
                    locksound.Play();
                    anim.SetBool("action", true);
                    StartCoroutine(StopAnim(anim));
                };
            }
        }

        // Every page starts hidden one screen width to the left with a disabled TweenPosition that
        // ShowItem sets and plays later.
        for (int i = 0; i <=7; i++)
        {
            items[i].SetActive(false);
            items[i].transform.localPosition = new Vector3(-localScreenWidth, 0);
            var tw= items[i].AddComponent<TweenPosition>();
            tw.duration= tweenDutation;
            tw.enabled = false;
        }

        if (isNewOpen)
        {
            // Cleared first so the unlock slide runs on this opening only.
            PlayerPrefs.SetInt("newOpen", 0);
            StartCoroutine(OpenAnim());
        }
        else {
            ShowItem(selectedItem, false);
        }

    }
    //打開後自動開啟
    IEnumerator OpenAnim()
    {
        // Shows the last-played page, then after half a second slides to the next page, the mode
        // just unlocked.
        ShowItem(selectedItem, false);
        yield return new WaitForSeconds(0.5f);
        ShowItem(selectedItem+1, true);
        selectedItem+=1;
        ArrowBtnCtr();
    }
    //宣告顯示某個INDEX的物件
    void ShowItem(int idx,bool anim)
    {
        // Activates only the outgoing and incoming pages; when idx equals selectedItem a single
        // page stays active.
        for (int i = 0; i <= 7; i++)
        {
            if (i == selectedItem || i==idx)
            {
                items[i].SetActive(true);
            }
            else
            {
                items[i].SetActive(false);
            }
        }

        if (!anim)
        {
            // Without animation the page snaps to the centre.
            items[idx].transform.localPosition = new Vector3(0, 0);
        }
        else
        {
            var twPre = items[selectedItem].GetComponent<TweenPosition>();
            var tw = items[idx].GetComponent<TweenPosition>();
            // Forward moves push the old page out to the left and bring the new one in from the
            // right; backward moves mirror this.
            if (selectedItem < idx)
            {
                twPre.from = new Vector3(0, 0);
                twPre.to = new Vector3(-localScreenWidth, 0);
                tw.from = new Vector2(localScreenWidth, 0);
                tw.to = new Vector2(0, 0);
            }
            else
            {
                twPre.from = new Vector3(0, 0);
                twPre.to = new Vector3(localScreenWidth, 0);
                tw.from = new Vector2(-localScreenWidth, 0);
                tw.to = new Vector2(0, 0);
            }

            UItweenResetStart(twPre);
            UItweenResetStart(tw);
            
            // Passes the outgoing index now, because callers change selectedItem right after
            // ShowItem returns.
            StartCoroutine(Disable(selectedItem));
        }
    }
    //0.2秒後(TWEEN动画的完成时间) 关闭目前的ITEM
    IEnumerator Disable(int idx)
    {
        yield return new WaitForSeconds(tweenDutation);
        items[idx].SetActive(false);
    }

    IEnumerator StopAnim(Animator anim)
    {
        // Clearing "action" lets the lock animation play again on the next click.
        yield return new WaitForSeconds(0.3f);
        anim.SetBool("action", false);
    }

    GameObject LoadPrefab(string name)
    {
        string resourceName = "Prefabs/" + name;
        return Resources.Load<GameObject>(resourceName);
    }

    /// <summary>
    /// Rewinds to from, enables and plays forward, so one tween component can be reused with new
    /// from and to values each time.
    /// </summary>
    private void UItweenResetStart(UITweener tw)
    {
        tw.ResetToBeginning();
        tw.enabled = true;
        tw.PlayForward();
    }
    void Update()
    {
        //如果按返回鍵
        if (Input.GetKeyDown(KeyCode.Escape) && _CIGM.isAndroid)
        {
            // On Android the back key is handed to the native activity.
            _CIGM._Plugins.Call("NativeBack");   
        }
    }
    public void Mission()
    {
        Social.ShowAchievementsUI();
    }

    public void Rank()
    {
        Social.ShowLeaderboardUI();
    }
}
