/*
 * Runs one round of the game scene, with the mode read from PlayerPrefs "type". StartGame loops,
 * spawning one wall per pass through MapType1Call in mode 1 or MapCall in other modes, until
 * PlayerDie sets isPlayerDie. Each wall coroutine tweens pieces in over a time that shrinks as the
 * score rises. If the player is still alive it adds a point, then tweens the pieces back out and
 * destroys them. On death, PlayerdieExc saves unlock and best-score progress, reports the score
 * and shows one of three result panels. Restart stops every coroutine, clears walls and round
 * state, then starts StartGame again.
 */
using UnityEngine;
using System.Collections;

public class _GM : MonoBehaviour
{
	public GameObject mapRoot;
	public GameObject player;
	public TweenAlpha guideAlphaAnim;
	public GameObject pointLabel;
	public GameObject messageLabel;
	public GameObject bottom;
	public GameObject result;
	public GameObject openResult;
	public GameObject newRankResult;
	public GameObject playerContainer;
	public GameObject adLock;

	private PointLableCtr pointLableCtr;
	private MessageCtr messageCtr;
	private PlayerGm playerGm;
	private TweenRotation rootTw;
	
	private bool isPlayerDie;

	private float localScreenWidth;
	private int point;
	/// <summary>
	/// Score that unlocks the next mode, indexed by gameType - 1; for example, mode 1 needs 8
	/// points.
	/// </summary>
	public static int[] openScore = new int[]{8,10,11,12,15,20};
	/// <summary>
	/// Result-panel title per mode, indexed by gameType - 1.
	/// </summary>
	public static string[] modeNm = new string[]{"HORIZON MODE","VERTICAL MODE","FREE MODE","SPIN MODE","MAD MODE","HELL MODE"};
	private int gameType;

	private AudioSource bgAudio;
	private AudioSource[] effectAudios;
	private AudioSource startAudio;
	private AudioSource killAudio;

	public static bool isGoogleLogin = false;
	/// <summary>
	/// Leaderboard per mode, indexed by gameType - 1 both when reporting the score and when opening
	/// the board.
	/// </summary>
	private string[] leaderBoardIds = new string[]{
		"LEADERBOARD_ID_1",
		"LEADERBOARD_ID_2",
		"LEADERBOARD_ID_3",
		"LEADERBOARD_ID_4",
		"LEADERBOARD_ID_5",
		"LEADERBOARD_ID_6"
	};


	void Awake(){
		isGoogleLogin = Social.localUser.authenticated;
		if(_CIGM.isAndroid){
			_CIGM._Plugins.Call("AdGone");
		}




		pointLableCtr = pointLabel.GetComponent<PointLableCtr>();
		messageCtr = messageLabel.GetComponent<MessageCtr>();
		playerGm = player.GetComponent<PlayerGm>();
		// Row 0 holds the wall travel time in seconds for scores 0 to 14; higher scores are
		// clamped to index 14 (0.70 s) wherever it is read.
		mapSpeeds[0,0] = 		1.6F;
		mapSpeeds[0,1] = 		1.5F;
		mapSpeeds[0,2] = 		1.4F;
		mapSpeeds[0,3] = 		1.3F;
		mapSpeeds[0,4] = 		1.2F;
		mapSpeeds[0,5] = 		1.12F;
		mapSpeeds[0,6] = 		1.05F;
		mapSpeeds[0,7] =		1.0F;
		mapSpeeds[0,8] =		0.95F;
		mapSpeeds[0,9] =		0.88F;
		mapSpeeds[0,10] =		0.84F;
		mapSpeeds[0,11] =		0.80F;
		mapSpeeds[0,12] =		0.75F;
		mapSpeeds[0,13] =		0.72F;
		mapSpeeds[0,14] =		0.70F;
		// Four (first, second) pairs that GetRadResNumber rejects: 1-2, 4-2, 6-1 and 6-2.
		check[0,0] = 1;
		check[0,1] = 2;
		check[1,0] = 4;
		check[1,1] = 2;
		check[2,0] = 6;
		check[2,1] = 1;
		check[3,0] = 6;
		check[3,1] = 2;
		rootTw = mapRoot.GetComponent<TweenRotation>();
		guideAlphaAnim.transform.GetComponent<UISprite>().alpha = 0;

		// Needs at least two AudioSources here: the first plays at start, the second on death, and
		// AudioCtr toggles all of them.
		AudioSource[] aus = GetComponents<AudioSource>();
		startAudio = aus[0];
		killAudio = aus[1];
		effectAudios = aus;

		// gameType is 1-based and must stay within 1 to 6, because it indexes six-entry per-mode
		// arrays as gameType - 1.
		gameType = PlayerPrefs.GetInt ("type");
		StartPositionCalc();
		
		// The camera's AudioSources are expected in mode order, one background track per mode.
		bgAudio = Camera.main.GetComponents<AudioSource> () [gameType - 1];
		PlayerPrefs.SetInt ("lastPlay", gameType);
		// Converts the pixel width to UI units at a fixed height of 800; for example, a 1080x1920
		// screen gives 800/1920*1080 = 450.
		localScreenWidth = localScreenHeight / Screen.height * Screen.width;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		bottom.SetActive (gameType == 1);
		
	}

	/// <summary>
	/// Applies the menu's sound settings: effects are enabled or disabled together, and the
	/// background track only starts when allowed.
	/// </summary>
	private void AudioCtr(){
		for(int i = 0; i < effectAudios.Length; i++){
			effectAudios[i].enabled = MenuManager.soundEffect;
		}
		if(MenuManager.soundBg)bgAudio.Play();	
	}
	
	void Start(){
		AudioCtr();
		StartCoroutine( StartGame() );
	}

	private float localScreenHeight = 800F;

	/// <summary>
	/// Mode 1 sits the player low on screen, modes 3 to 6 centre it, and mode 2 leaves the current
	/// position unchanged.
	/// </summary>
	private void StartPositionCalc(){
		switch(gameType){
		case 1://Horizon
			playerContainer.transform.localPosition = new Vector3(0, -340);
			break;
		case 2://Vertical
			
			break;
		case 3://Free
		case 4:
		case 5:
		case 6:
			playerContainer.transform.localPosition = new Vector3(0, 0);
			break;
		}
	}


	/// <summary>
	/// Counts plays in PlayerPrefs and grants an achievement only when the new count exactly equals
	/// one of the thresholds, then runs walls back to back.
	/// </summary>
	private IEnumerator StartGame(){
		int playCnt = PlayerPrefs.GetInt("playCnt") + 1;
		if(playCnt == 30){
			Achievement("ACHIEVEMENT_ID_PLAY_30");
		}else if(playCnt == 100){
			Achievement("ACHIEVEMENT_ID_PLAY_100");
		}else if(playCnt == 500){
			Achievement("ACHIEVEMENT_ID_PLAY_500");
		}else if(playCnt == 1000){
			Achievement("ACHIEVEMENT_ID_PLAY_1000");
		}else if(playCnt == 10000){
			Achievement("ACHIEVEMENT_ID_PLAY_10000");
		}else if(playCnt == 100000){
			Achievement("ACHIEVEMENT_ID_PLAY_100000");
		}else if(playCnt == 500000){
			Achievement("ACHIEVEMENT_ID_PLAY_500000");
		}

		PlayerPrefs.SetInt("playCnt",playCnt);
		startAudio.Play();

		
		// The flag is read only between walls; a running wall coroutine finishes unless Restart stops it.
		while(!isPlayerDie){
			
			// Gives one frame between walls before the next one is built.
			yield return null;
			 ACHIEV_KEY = null;
			if(gameType == 1){
				yield return StartCoroutine(MapType1Call());
			}else{
				yield return StartCoroutine(MapCall());
			}
		}
	}

	
	/// <summary>
	/// Last key passed to Achievement while logged in; StartGame clears it before each wall.
	/// </summary>
	public static string ACHIEV_KEY = null;
	public void GoMenu(){
		System.GC.Collect ();
		Application.LoadLevel("menu");
	}



	public void GoRanking(){
		if(Social.localUser.authenticated)Social.ShowLeaderboardUI();
	}

	public void Restart(){
		// Stops the dead round's wall loop, which may still wait on its last wall.
		StopAllCoroutines();
		// The stopped coroutine never reached its own Destroy calls, so leftover walls are removed
		// here.
		if(leftMap != null) Destroy(leftMap);
		if(rightMap != null) Destroy(rightMap);
		// Resetting these lets the unlock and best-score messages show once again in the new
		// round.
		isOpenMessageShow = false;
		isBestMessageShow = false;
		isPlayerDie = false;
		point = 0;
		if(_CIGM.isAndroid){
			_CIGM._Plugins.Call("AdGone");
		}
		StartPositionCalc();
		player.SetActive(true);
		if(MenuManager.soundBg)bgAudio.Play();
		// resultTempObj is the panel that PlayerdieExc set for the record or plain result.
		resultTempObj.SetActive(false);
		adLock.SetActive(false);
		StartCoroutine(StartGame());
	}

	public void NewMode(){
		System.GC.Collect ();
		// The "newOpen" flag is saved before the menu scene loads, for that scene to read.
		PlayerPrefs.SetInt("newOpen", 1);
		Application.LoadLevel("menu");
	}
	
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(_CIGM.isAndroid){
				_CIGM._Plugins.Call("NativeBack");
			}
		}
	}

	
	public void PlayerDie(Collider2D collider){
		// The guard makes the death sequence start once per round even if several collisions
		// arrive.
		if(isPlayerDie == false){
			bgAudio.Stop();
			isPlayerDie = true;
			StartCoroutine(PlayerdieExc());	
		}
	}

	/// <summary>
	/// Both checks run with set = true before branching, so a new best is saved even when the
	/// unlock panel wins. Panel priority is unlock, then new record, then plain result.
	/// </summary>
	public IEnumerator PlayerdieExc(){
		killAudio.Play();
		playerGm.Kill();
		yield return new WaitForSeconds(0.8F);
		bool newOpen = NewOpenCheck(true);
		bool newRecord = BestRecordCheck(true);
		if(_CIGM.isAndroid){
			_CIGM._Plugins.Call("AdVisible");
		}

		// The score goes to the leaderboard of the mode just played; the callback result is
		// ignored.
		if(isGoogleLogin)Social.ReportScore(point,leaderBoardIds[gameType - 1],(b)=>{});

		GameObject rankingButton;
		if(newOpen){
			if(gameType == 1)Achievement("ACHIEVEMENT_ID_OPEN_1");
			else if(gameType == 2)Achievement("ACHIEVEMENT_ID_OPEN_2");
			else if(gameType == 3)Achievement("ACHIEVEMENT_ID_OPEN_3");
			else if(gameType == 4)Achievement("ACHIEVEMENT_ID_OPEN_4");
			else if(gameType == 5)Achievement("ACHIEVEMENT_ID_OPEN_5");
			else if(gameType == 6)Achievement("ACHIEVEMENT_ID_OPEN_6");
			openResult.SetActive(true);

			yield return new WaitForSeconds(0.3F);
			openResult.GetComponent<UIButton>().enabled = true;

			rankingButton = openResult.transform.FindChild("62 Ranking").gameObject;
		}else if(newRecord){
			resultTempObj = newRankResult;
			newRankResult.SetActive(true);
			yield return new WaitForSeconds(0.3F);
			newRankResult.GetComponent<UIButton>().enabled = true;

			rankingButton = newRankResult.transform.FindChild("58 Ranking").gameObject;

			UILabel[] label = newRankResult.GetComponentsInChildren<UILabel>();
			foreach(UILabel lb in label){
				// The first two characters of a label's object name pick which text it gets; here
				// only the "56" label gets the score.
				string key = lb.transform.name.Substring(0,2);
				if(key == "56"){
					lb.text = string.Format("SCORED ({0})\n\n\n\nCLICK TO RESTART",point);
				}
			}

		}else{
			resultTempObj = result;
			result.SetActive(true);
			
			rankingButton = result.transform.FindChild("55 Ranking").gameObject;

			UILabel[] label = result.GetComponentsInChildren<UILabel>();
			// This branch runs only when the record was not beaten, so the stored value is still
			// the best.
			int bestPoint = PlayerPrefs.GetInt("recode" + gameType.ToString());
			foreach(UILabel lb in label){
				string key = lb.transform.name.Substring(0,2);
				if(key == "51"){
					lb.text = modeNm[gameType - 1];
				}else if(key == "52"){
					lb.text = string.Format("SCORED ({0})\nBEST\t ({1})",point, bestPoint);
				}else if(key == "53"){
					// Mode 6 is the last mode, so there is no next-mode unlock hint.
					if(gameType == 6){
						lb.text = string.Format("\n\n\n\nCLICK TO RESTART");
					}else{
						// For example, mode 1 shows "BEST SCORE 8 POINT".
						lb.text = string.Format("BEST SCORE {0} POINT\nNEXT MODE TO UNLOCK\n\nCLICK TO RESTART",openScore[gameType - 1]);
					}
				}
			}
			yield return new WaitForSeconds(0.3F);
			result.GetComponent<UIButton>().enabled = true;
		}


		// The ranking button shows only when logged in, and a click opens this mode's leaderboard
		// through the Play Games platform.
		if(isGoogleLogin && rankingButton != null){
			rankingButton.SetActive(true);
			UIEventListener.Get(rankingButton).onClick = (go)=>{
				((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderBoardIds[gameType - 1]);
			};
		}else{
			rankingButton.SetActive(false);
		}

		adLock.SetActive(true);
		adLock.GetComponent<UIButton>().enabled = true;

	}


	/// <summary>
	/// Does nothing unless logged in; it reports 100 percent progress and ignores the callback
	/// result.
	/// </summary>
	public static void Achievement(string key){
		if(isGoogleLogin){
			ACHIEV_KEY = key;
			Social.ReportProgress(key, 100.0f, (success) => {});
		}
	}


	/// <summary>
	/// Runs before each wall with set = false, so nothing is saved. The two flags keep each message
	/// to once per round.
	/// </summary>
	private void MessgaeCheck(){
		if(isOpenMessageShow == false && NewOpenCheck(false)){
			isOpenMessageShow = true;
			messageCtr.ShowMessage("NEW MODE OPEN!!");
		}

		if(isBestMessageShow == false && BestRecordCheck(false)){
			isBestMessageShow = true;
			messageCtr.ShowMessage("BEST RECODE " + point.ToString());
		}
			
	}

	private GameObject resultTempObj = null;



	private bool isOpenMessageShow;
	private bool isBestMessageShow;
	private int[,] check = new int[4,2];
	/// <summary>
	/// fVal is 1 to 9 and lVal is 1 or 2, because Random.Range excludes its int maximum. Rejected
	/// pairs are redrawn recursively, leaving 14 of 18 combinations. For example, 3 and 1 become
	/// the MAPS key "31".
	/// </summary>
	private int[] GetRadResNumber(){
		int fVal = Random.Range(1,10);
		int lVal = Random.Range(1,3);
		bool isCheck = false;
		for(int n = 0; n < 4; n++){
			if(fVal == check[n,0] && lVal == check[n,1]) {
				isCheck = true;
				break;
			}
		}
		if(isCheck){
			return GetRadResNumber();
		}else{
			return new int[]{fVal, lVal};
		}

	}
	
	private GameObject leftMap; private GameObject rightMap;
	private TweenPosition leftTw; private TweenPosition rightTw;
	private IEnumerator MapType1Call(){
		MessgaeCheck();
		yield return new WaitForSeconds(0.3F);
		int[] r = GetRadResNumber();
		leftMap = NGUITools.AddChild(mapRoot,_CIGM.MAPS[r[0].ToString() + r[1].ToString()]);
		// lVal also sets the rotation: 1 turns the piece -90 degrees, 2 turns it +90.
		leftMap.transform.localRotation = Quaternion.Euler(0F,0F, r[1]==1?-90:90);
		leftTw = leftMap.GetComponent<TweenPosition>();
		UITexture tx = leftMap.GetComponent<UITexture>();
		SetTextureColor(tx);
		// The piece starts just above the top edge (400 plus half its width) and stops at y =
		// -220.
		mapPosition[0] = new Vector3(0F,localScreenHeight/2F + tx.width / 2F);
		mapPosition[1] = new Vector3(0F,-220);
		leftTw.from = mapPosition[0];
		leftTw.to = mapPosition[1];
		// The time is clamped by score; for example, point 3 gives 1.3 s and point 20 gives 0.70
		// s.
		leftTw.duration = point > 14 ? mapSpeeds[0, 14] : mapSpeeds[0, point];
		UItweenResetStart(leftTw);
		
		// Waits exactly the tween time, so the piece has arrived before survival is checked.
		yield return new WaitForSeconds(point > 14 ? mapSpeeds[0, 14] : mapSpeeds[0, point]);
		// If the player died in flight, the piece stays put until Restart or OnDestroy removes it.
		if(!isPlayerDie){
			playerGm.SuccesAnim();
			yield return new WaitForSeconds(0.4F);
			// Checked again, because death can still happen during the 0.4 s success animation.
			if(!isPlayerDie){
				point ++;
				pointLableCtr.PointShow(point);
			}
			leftTw.from = mapPosition[1];
			leftTw.to = mapPosition[0];
			leftTw.duration = 0.1F;
			UItweenResetStart(leftTw);
			yield return new WaitForSeconds(leftTw.duration);
			Destroy(leftMap);
			leftMap = null;
		}else{
			yield return null;
		}
		System.GC.Collect();
	}

	/// <summary>
	/// True only in the highest unlocked mode ("open", default 1) once point reaches openScore.
	/// With set, it unlocks the next mode; for example, open 2, mode 2 and 10 points gives true and
	/// stores 3.
	/// </summary>
	private bool NewOpenCheck(bool set){
		int curOpen = PlayerPrefs.GetInt("open",1);
		bool resultVal = curOpen == gameType && ! (openScore[gameType - 1] > point);
		if(resultVal && set){
			PlayerPrefs.SetInt("open",gameType + 1);
		}
		return resultVal;
	}

	private bool BestRecordCheck(bool set){
		int recodeScore = PlayerPrefs.GetInt("recode" + gameType.ToString(),0);
		bool resultVal = recodeScore < point;
		// A first play has no stored record (0), so the in-game best message is suppressed; at
		// death the score is still saved.
		if(!set && recodeScore == 0) resultVal = false;
		if(resultVal && set){
			PlayerPrefs.SetInt("recode" + gameType.ToString(),point);
		}
		

		return resultVal;
	}

	/// <summary>
	/// Fade-in takes 0.6 s, while fade-out has zero duration so the guide vanishes at once.
	/// </summary>
	private void GuideAnim(bool isIn){
		if(isIn){
			guideAlphaAnim.from = 0F;
			guideAlphaAnim.to = 1F;
			guideAlphaAnim.duration = 0.6F;
			guideAlphaAnim.method = UITweener.Method.EaseIn;
		}else{
			guideAlphaAnim.from = 1F;
			guideAlphaAnim.to = 0F;
			guideAlphaAnim.duration = 0F;
			guideAlphaAnim.method = UITweener.Method.EaseOut;
		}
		UItweenResetStart(guideAlphaAnim);
	}


	private IEnumerator MapCall(){
		MessgaeCheck();
		yield return new WaitForSeconds(0.3F);
		
		// One number picks both halves: keys r+"1" and r+"2", with r from 1 to 9.
		int r = Random.Range(1,10);
		


		leftMap = NGUITools.AddChild(mapRoot,_CIGM.MAPS[r.ToString() + "1"]);
		rightMap = NGUITools.AddChild(mapRoot,_CIGM.MAPS[r.ToString() + "2"]);
		leftTw = leftMap.GetComponent<TweenPosition>();
		rightTw = rightMap.GetComponent<TweenPosition>();


		rootTw.duration = point > 14 ? mapSpeeds[0, 14] : mapSpeeds[0, point];
		// Mode 2 never rotates. Mode 3 holds a fixed random angle. Modes 4 to 6 turn from startR
		// by up to ±30 degrees (±90 in mode 6) during the travel time.
		if(gameType == 2){
			rootTw.from = new Vector3(0,0,0);
			rootTw.to = new Vector3(0,0,0);
		}else if(gameType >= 3){
			float startR = Random.Range(0.0F, 359.0F);
			float angle = gameType == 6 ? 90.0F : 30.0F;
			float term = Random.Range(-angle, angle);
			if(gameType == 3){
				rootTw.from = new Vector3(0,0,startR + term);
			}else{
				rootTw.from = new Vector3(0,0,startR);
			}

			rootTw.to = new Vector3(0,0,startR + term);
		}
			UITexture leftTxt = leftMap.GetComponent<UITexture>();
			UITexture rightTxt = rightMap.GetComponent<UITexture>();

			// Targets come first, because mapTargetPosition also moves the guide to the gap and
			// fades it in.
			Vector3[] targetPosition = mapTargetPosition(leftTxt, rightTxt);
			
			mapPosition[0] = getStartPosition(leftTxt,true);

			mapPosition[1] = getStartPosition(rightTxt,false);
			mapPosition[2] = targetPosition[0];
			mapPosition[3] = targetPosition[1];

			
			SetTextureColor(leftTxt);
			SetTextureColor(rightTxt);
			float mapMoveDutation = point > 14 ? mapSpeeds[0, 14] : mapSpeeds[0, point];
			leftTw.from = mapPosition[0];
			leftTw.to = mapPosition[2];
			leftTw.duration = mapMoveDutation;
			rightTw.from = mapPosition[1];
			rightTw.to = mapPosition[3];
			rightTw.duration = mapMoveDutation;
			leftTw.enabled = true;
			rightTw.enabled = true;
			UItweenResetStart(rootTw);

		
		yield return new WaitForSeconds(mapMoveDutation);
		if(!isPlayerDie){
			playerGm.SuccesAnim();
			// The guide is shown only in modes above 2, so it is hidden only there.
			if(gameType > 2){
				GuideAnim(false);
			}
			yield return new WaitForSeconds(0.4F);
			if(!isPlayerDie){
				point ++;
				pointLableCtr.PointShow(point);
			}
			// Both halves slide back to their off-screen starts in 0.1 s, then they are destroyed.
			float reverseDuration = 0.1F;
			leftTw.from = mapPosition[2];
			leftTw.to = mapPosition[0];
			leftTw.duration = reverseDuration;
			rightTw.from = mapPosition[3];
			rightTw.to = mapPosition[1];
			rightTw.duration = reverseDuration;
			UItweenResetStart(leftTw);
			UItweenResetStart(rightTw);
			yield return new WaitForSeconds(reverseDuration);
			Destroy(leftMap);
			Destroy(rightMap);
			leftMap = null;
			rightMap = null;
		}else{
			yield return null;
		}
		System.GC.Collect();
	}



	/// <summary>
	/// Modes 1 to 4 centre the gap at x = 0. Modes 5 and 6 pick a centre within the middle third of
	/// the width; for a width of 450, node is 150, so the centre falls in -75..75. Each half sits
	/// half its width from the centre, moved 1 unit inward.
	/// </summary>
	private Vector3[] mapTargetPosition(UITexture left, UITexture right){
		float center;
		if(gameType < 5){
			center = 0F;
		}else{
			float node = localScreenWidth / 3.0F;
			center = Random.Range(node, node * 2) - (localScreenWidth / 2);
		}
		Vector3[] result = new Vector3[2];
		result[0] = new Vector3(center - left.width / 2F + 1,0,0);
		result[1] = new Vector3(center + right.width / 2F - 1,0,0);
		

		if(gameType > 2){
			guideAlphaAnim.transform.localPosition = new Vector3(center,0,0);
			GuideAnim(true);
		}

		return result;
	}

	/// <summary>
	/// Red is kept at least 0.5, and the child sprite copies the texture's depth and colour so both
	/// draw alike.
	/// </summary>
	private void SetTextureColor(UITexture tx){
		tx.depth = 7;
		tx.color = new Color(Random.Range(0.5F, 1.0F), Random.value, Random.value, 1F);
		UISprite sprite = tx.gameObject.GetComponentInChildren<UISprite>();
		sprite.depth = tx.depth;
		sprite.color = tx.color;
	}

	private void UItweenResetStart(UITweener tw){
		tw.ResetToBeginning();
		tw.enabled = true;
		tw.PlayForward();

	}

	/// <summary>
	/// val is -1 for the left half, so x = -(W/2) - w/2, just beyond the edge; for example, W 450
	/// and w 300 give -375, and the right half mirrors it at +375.
	/// </summary>
	private Vector3 getStartPosition(UITexture tx, bool isLeft){
		int val = isLeft?-1:1;
		
		return new Vector3( localScreenWidth / (val * 2F) + ( tx.width / (val * 2F)),0,0);
	}

	/// <summary>
	/// Removes any walls still alive when the scene object is destroyed.
	/// </summary>
	void OnDestroy(){
		if(leftMap != null) Destroy(leftMap);
		if(rightMap != null) Destroy(rightMap);
	}

	/// <summary>
	/// Shared between a wall's entry and exit. MapCall uses [0] and [1] as starts and [2] and [3]
	/// as targets; MapType1Call uses [0] as start and [1] as target.
	/// </summary>
	private Vector3[] mapPosition = new Vector3[4];
	
	/// <summary>
	/// Only row 0 is filled and read.
	/// </summary>
	private float[,] mapSpeeds = new float[6,15];
}
