/*
 * Runs the level-complete screen. On Start it awards achievements, adds the level score plus a
 * random bonus to the saved total, updates the best score and leaderboard, sizes each texture to
 * the screen and plays a staggered entry animation. Scores live in PlayerPrefs keys that are read
 * and written in a fixed order within Start. Each frame, Update eases the panel toward a camera
 * reference, handles taps on the rate and share popups, then runs InputActions for the main
 * buttons. The public button methods start a short coroutine that loads the Loading scene, with
 * GameHandler's loadLevelName set alongside.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
	
public class LevelComplete : MonoBehaviour {
	
	[SerializeField] private GUITexture WatchVideoBTN;
	[SerializeField] private GUITexture WatchVideoBTN2X;

    /// <summary>
    /// Best score copied from PlayerPrefs as a long for the leaderboard call in Start.
    /// </summary>
    private long BestScoreToLB;

    private static LevelComplete _instance = null;

    /// <summary>
    /// Returns the cached instance, searching the scene with FindObjectOfType only while the cache
    /// is null; the setter lets callers replace or clear it.
    /// </summary>
    public static LevelComplete Instance
    {
        get { 
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(LevelComplete)) as LevelComplete;
			}
		return _instance; 
			}
        set { _instance = value; }
    }

	private int CurrentLevel;
 	private int NextLevel;
	public GUITexture NextButton;
	public GUITexture Title;
	public GUITexture Board;
	public GUITexture MGames;
	public GUITexture Share;
	public GUITexture LBoard;
	public GUITexture Achieve;
	public GUITexture Home;
	public GUITexture Replay;
	public GUITexture LevelCompleteTitle;
	public GUITexture Like;

	public GUITexture RateMe_Faded;
	public GUITexture RateMe_Popup;
	public GUITexture RateMe_Yes;
	public GUITexture RateMe_No;

	public GUITexture ShareMe_Popup;
	public GUITexture ShareMe_Yes;
	public GUITexture ShareMe_No;

	public GUIText ScoreText;
	public GUIText TotalScore;
	public GUIText BonusScore;
    public GUIText ScoreTextC;
    public GUIText TotalScoreC;
    public GUIText BonusScoreC;

    private int Bonus;
	public GameObject NextCanvas;
	public Text RateText;
    public Text ShareText;
	
	public Transform cameraRef01;

	/// <summary>
	/// Set by OnShowRatePopUp and OnSharePopUp. While set, Update tests taps against the matching
	/// Yes and No buttons, and HideRating or HideShare clear it again.
	/// </summary>
	public bool showrating;
	public bool showShare;
	
	/// <summary>
	/// Running start offset for EntryAnimation, raised step by step so each element arrives a
	/// little after the one before.
	/// </summary>
	private float delay;
	/// <summary>
	/// Reference layout size in pixels; the sizer methods divide texture sizes by these to get
	/// screen fractions.
	/// </summary>
	private float buildTexPageWidth  =  1280.0F;
	private float buildTexPageHeight =  800.0F;
	[SerializeField] private  GUITexture playerMoney_Panel;
	[SerializeField]private GUIText playerMoney;
	void Awake(){

        // Seeds BestScore with 0 so the comparison in Start has a stored value on the first
        // completion.
        if (!PlayerPrefs.HasKey("BestScore"))
        {
            PlayerPrefs.SetInt("BestScore", 0);
        }
    }

    void ShowRateText()
    {
        RateText.enabled = true;
    }

    void ShowShareText()
    {
        ShareText.enabled = true;
    }


    void OnShowRatePopUp()
    {
        showrating = true;
        // The faded backdrop reaches alpha 0.6 while the popup and Yes slide to y 0.33; No arrives
        // last, after a one-second delay.
        iTween.FadeTo(RateMe_Faded.gameObject, iTween.Hash("a", 0.6f, "time", 0.5f, "delay", 0.1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(RateMe_Popup.gameObject, iTween.Hash("y", 0.33f, "time", 0.35f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBack));
        iTween.MoveTo(RateMe_Yes.gameObject, iTween.Hash("y", 0.33f, "time", 0.35f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBack));
        iTween.MoveTo(RateMe_No.gameObject, iTween.Hash("y", 0.695f, "time", 0.35f, "delay", 1f, "easetype", iTween.EaseType.easeOutBack));
    }

    void OnSharePopUp()
    {
        showShare = true;
        // The share text is shown 0.3 s later, while the popup slides in.
        Invoke("ShowShareText", 0.3f);
        iTween.FadeTo(RateMe_Faded.gameObject, iTween.Hash("a", 0.6f, "time", 0.5f, "delay", 0.1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(ShareMe_Popup.gameObject, iTween.Hash("y", 0.33f, "time", 0.35f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBack));
        iTween.MoveTo(ShareMe_Yes.gameObject, iTween.Hash("y", 0.33f, "time", 0.35f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBack));
        iTween.MoveTo(ShareMe_No.gameObject, iTween.Hash("y", 0.695f, "time", 0.35f, "delay", 1f, "easetype", iTween.EaseType.easeOutBack));
    }
	
	void Start () {

        Time.timeScale = 1;
		// Achievements fire only when LevelsUnlocked is a multiple of 3 above 1 with a quotient of
		// at most 10. For example, 9 gives index 3, 30 gives 10 (clamped to 9), and 33 is skipped,
		// so indices run from 1 to 9.
		if(PlayerPrefs.GetInt("LevelsUnlocked") % 3 == 0 && PlayerPrefs.GetInt("LevelsUnlocked") > 1 && (PlayerPrefs.GetInt("LevelsUnlocked")/3)<=10){

		int i=PlayerPrefs.GetInt("LevelsUnlocked")/3;
		if(i >= 10){
			 i = 9;
		} 

        PlayGameServicesHandler.Instance.UnlockAchievement(i);
		}

		CurrentLevel = PlayerPrefs.GetInt("Level");
		UpdateMoney();

		Invoke("ActivatePrizeText", 1);

		NextLevel = CurrentLevel + 1;

		// Random.Range with int arguments excludes the upper bound, so the multiplier is 4 or 5;
		// level 3 yields a bonus of 120 or 150.
		Bonus = CurrentLevel * 10 * Random.Range(4, 6);
        // Adds this level's score and bonus to the saved total before any label is filled, so the
        // UpdateMoney call below shows the new sum.
        PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("TotalScore") + PlayerPrefs.GetInt("LevelScore") + Bonus);
		
		UpdateMoney();

		ScoreText.text  = "" + PlayerPrefs.GetInt("LevelScore");
		TotalScore.text = "" + PlayerPrefs.GetInt("TotalScore");
		BonusScore.text = "" + Bonus;

		// Font size tracks screen width: a 1280-pixel-wide screen gives 35.84, rounded to 36.
		BonusScore.fontSize = Mathf.RoundToInt(Screen.width * 0.028f);
        ScoreText.fontSize = Mathf.RoundToInt(Screen.width * 0.028f);
        TotalScore.fontSize = Mathf.RoundToInt(Screen.width * 0.028f);

        BonusScoreC.fontSize = Mathf.RoundToInt(Screen.width * 0.028f);
        ScoreTextC.fontSize = Mathf.RoundToInt(Screen.width * 0.028f);
        TotalScoreC.fontSize = Mathf.RoundToInt(Screen.width * 0.028f);

		// Sizes are given in 1280x800 reference pixels; buttons go through ButtonTextureSizer so
		// they keep their aspect ratio.
		GuiTextureSizer(WatchVideoBTN, 228 ,90);
		GuiTextureSizer(WatchVideoBTN2X, 228 ,90);
		GuiTextureSizer (LevelCompleteTitle, 356, 66);
		GuiTextureSizer (Board, 1280, 800);
		GuiTextureSizer (Title, 1024, 784);
		ButtonTextureSizer(NextButton, 128, 128);
		ButtonTextureSizer (MGames, 106, 106);
		ButtonTextureSizer (Share, 106, 106);
		ButtonTextureSizer (Like, 106, 106);
		ButtonTextureSizer (Home, 106, 106);
		ButtonTextureSizer (Replay, 106, 106);
		
		GuiTextureSizer (RateMe_Faded, 1280, 800);
		GuiTextureSizer (RateMe_Popup, 770, 427);
		GuiTextureSizer (RateMe_Yes, 130, 62);
		GuiTextureSizer (RateMe_No, 66, 62);
		
		GuiTextureSizer (RateMe_Faded, 1280, 800);
		GuiTextureSizer (ShareMe_Popup, 770, 427);
		GuiTextureSizer (ShareMe_Yes, 130, 62);
		GuiTextureSizer (ShareMe_No, 66, 62);

		GuiTextureSizer (playerMoney_Panel, 260, 60);

        // Only this level's score plus bonus is compared, not the running total. A new best is
        // saved and pushed to the leaderboard.
        if(PlayerPrefs.GetInt("BestScore")< (PlayerPrefs.GetInt("LevelScore") + Bonus)){
                    PlayerPrefs.SetInt("BestScore", PlayerPrefs.GetInt("LevelScore") + Bonus);
                    BestScoreToLB = PlayerPrefs.GetInt("BestScore");
                    PlayGameServicesHandler.Instance.PushScoreToLeaderBoard(BestScoreToLB, null);
                }

		// Sets the level-complete ad state and, for players who have not yet rated or shared,
		// requests the matching dialogs.
		ADscall();
		
		GPlusButtonHandler.Instance.Show();

		EntryAnimation();
	}
	
	void EntryAnimation(){
		// Board and title fade to half alpha at 0.5 s. Scores follow from 0.8 s, and each button
		// starts 0.1 s after the one before, ending with Share at 1.5 s.
		delay = 0.5f;
		iTween.FadeTo(Board.gameObject, iTween.Hash("a", 0.5f, "time", 0.5f, "delay", delay, "easetype", iTween.EaseType.linear));
		iTween.FadeTo(Title.gameObject, iTween.Hash("a", 0.5f, "time", 0.5f, "delay", delay, "easetype", iTween.EaseType.linear));
		delay += 0.3f;
		iTween.MoveTo(ScoreText.gameObject, iTween.Hash("x", 0.585f,  "time", 0.35f,"delay", delay, "easetype", iTween.EaseType.easeOutBack));
		delay += 0.1f;
		iTween.MoveTo(BonusScore.gameObject, iTween.Hash("x", 0.585f,  "time", 0.35f,"delay", delay, "easetype", iTween.EaseType.easeOutBack));
		delay += 0.1f;
		iTween.MoveTo(TotalScore.gameObject, iTween.Hash("x", 0.585f,  "time", 0.35f,"delay", delay, "easetype", iTween.EaseType.easeOutBack));
		delay += 0.1f;
		iTween.MoveTo(Home.gameObject, iTween.Hash("position", new Vector3(0.24f, 0.3f, 10f), "time", 0.35f,"delay", delay, "easetype", iTween.EaseType.easeOutBack));
		delay += 0.1f;
		iTween.MoveTo(Replay.gameObject, iTween.Hash("position", new Vector3(0.34f, 0.3f, 10f), "time", 0.35f,"delay", delay, "easetype", iTween.EaseType.easeOutBack));
		delay += 0.1f;
		iTween.MoveTo(NextButton.gameObject, iTween.Hash("position", new Vector3(0.455f, 0.3f, 10f), "time", 0.35f,"delay", delay, "easetype", iTween.EaseType.easeOutBack));
		delay += 0.1f;
		iTween.MoveTo(MGames.gameObject, iTween.Hash("position", new Vector3(0.58f, 0.3f, 10f), "time", 0.35f,"delay", delay, "easetype", iTween.EaseType.easeOutBack));
		delay += 0.1f;
		iTween.MoveTo(Share.gameObject, iTween.Hash("position", new Vector3(0.68f, 0.3f, 10f), "time", 0.35f,"delay", delay, "easetype", iTween.EaseType.easeOutBack));
	}

	void RequestToLoadAds(){
	}

	void callLCad() {
		
		Debug.Log("callLCad");
	}

	void OnButtonClick(GameObject btnEffect){
		// Pops the button to scale 0.02, then shrinks it to 0 after 0.05 s; z keeps this object's
		// local z scale.
		iTween.ScaleTo(btnEffect, iTween.Hash("scale", new Vector3(0.02f, 0.02f, transform.localScale.z), "time", 0.1f, "easetype", iTween.EaseType.easeOutBack));
		iTween.ScaleTo(btnEffect, iTween.Hash("scale", new Vector3(0f, 0f, transform.localScale.z), "time", 0.1f, "delay", 0.05f, "easetype", iTween.EaseType.linear));
	}

	IEnumerator RequestToLoad(string levelName){
		// The 0.3 s wait lets the button animation play before the scene is replaced.
		yield return new WaitForSeconds(0.3f);
		Application.LoadLevel(levelName);
	}
	
	void Update () {
		
		// Eases this panel toward cameraRef01, closing a share of the gap each frame in proportion
		// to frame time.
		transform.position = Vector3.Lerp(transform.position, cameraRef01.position, Time.deltaTime * 3);
		
		if(Input.GetMouseButtonDown(0)){
			
			// Popup taps are tested before InputActions runs on the same click, so one tap can
			// close a popup and also reach a main button beneath it.
			if(showrating){
				if(RateMe_Yes.GetScreenRect().Contains(Input.mousePosition)){
					HideRating();
					Debug.Log("RateYes");
				}	
				if(RateMe_No.GetScreenRect().Contains(Input.mousePosition)){
					HideRating();
					Debug.Log("RateNo");
				}
			}
			
			if(showShare){
				if(ShareMe_Yes.GetScreenRect().Contains(Input.mousePosition)){
					HideShare();
					Debug.Log("ShareYes");
				}	
				if(ShareMe_No.GetScreenRect().Contains(Input.mousePosition)){
					HideShare();
					Debug.Log("ShareNo");
				}
			}
		}

		InputActions();
	}
	
	void CheckForRateOrSharePopUp(){
	}

	
	void RequestToCheckShareRatePopUp(){                  
	}
	
	void HideRating(){
		showrating = false;
		RateText.enabled = false;
		
		iTween.FadeTo(RateMe_Faded.gameObject, iTween.Hash("a", 0f, "time", 0.5f, "delay", 0.1f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(RateMe_Popup.gameObject, iTween.Hash("y", -1.5f, "time", 0.35f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBack));
		iTween.MoveTo(RateMe_Yes.gameObject, iTween.Hash("y", -1.5f, "time", 0.35f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBack));
		iTween.MoveTo(RateMe_No.gameObject, iTween.Hash("y", -1.5f, "time", 0.35f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBack));
	}
	
	void HideShare(){
		showShare = false;
		ShareText.enabled = false;
		
		iTween.FadeTo(RateMe_Faded.gameObject, iTween.Hash("a", 0f, "time", 0.5f, "delay", 0.1f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(ShareMe_Popup.gameObject, iTween.Hash("y", -1.5f, "time", 0.35f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBack));
		iTween.MoveTo(ShareMe_Yes.gameObject, iTween.Hash("y", -1.5f, "time", 0.35f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBack));
		iTween.MoveTo(ShareMe_No.gameObject, iTween.Hash("y", -1.5f, "time", 0.35f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBack));
	}

	void InputActions() {
		if (Input.GetMouseButtonDown (0)) {
				
				if(NextButton.GetScreenRect().Contains(Input.mousePosition)){
				}
				if (Replay.GetScreenRect ().Contains (Input.mousePosition)) {
				}		
				if (Home.GetScreenRect ().Contains (Input.mousePosition)) {
				}
                // Both video buttons react only while active; the 2x button is tested last in the
                // chain, so a tap on overlapping areas triggers one action only.
                if(WatchVideoBTN.GetScreenRect().Contains(Input.mousePosition) && WatchVideoBTN.gameObject.activeInHierarchy){
					OnButtonClick(WatchVideoBTN.gameObject);
					AdsManager.Instance.ShowRewardedVideo(RewardType.Coins);

					Debug.Log("WatchVideoBTN");
				}
				else if (Share.GetScreenRect ().Contains (Input.mousePosition)) {
					OnButtonClick(Share.gameObject);
					print("Share");
					FacebookHandler.Instance.Share();

				}
				else if (MGames.GetScreenRect ().Contains (Input.mousePosition)) {
					OnButtonClick(MGames.gameObject);
					AdsManager.Instance.ShowMoreGames();
					print("ShowMoreGames");
				}
				else if (Like.GetScreenRect ().Contains (Input.mousePosition)) {
					SocialButtonEvents.Instance.BtnAct_LikeGame();
					OnButtonClick(Like.gameObject);
				}
				else if(WatchVideoBTN2X.GetScreenRect().Contains(Input.mousePosition) && WatchVideoBTN2X.gameObject.activeInHierarchy){
					AdsManager.Instance.ShowRewardedVideo(RewardType.Multiplier);
					OnButtonClick(WatchVideoBTN2X.gameObject);
				}
		}
	}
	
	void GuiTextureSizer(GUITexture guiTexture, float textureWidth, float textureHeight){
		// Scales each axis by its own screen dimension: 228x90 on a 1920x1080 screen becomes 342
		// by 121.5 pixels.
		guiTexture.pixelInset = new Rect(0f, 0f, Screen.width * (textureWidth / buildTexPageWidth), Screen.height * (textureHeight / buildTexPageHeight));
	}	
	
	void ButtonTextureSizer(GUITexture guiTexture, float textureWidth, float textureHeight){
		// Uses screen width for both axes so buttons keep their aspect ratio; 106 on a 1920-wide
		// screen becomes 159 pixels square.
		guiTexture.pixelInset = new Rect(0f, 0f, Screen.width * (textureWidth / buildTexPageWidth),Screen.width * (textureHeight / buildTexPageWidth));
	}

	void OnDisable(){
		
		print("Disable");
		// Resets SharkLevelPopup to 0 when it holds 1 or 3; other values are kept.
		if(PlayerPrefs.GetInt("SharkLevelPopup") == 3 || PlayerPrefs.GetInt("SharkLevelPopup") == 1){
			PlayerPrefs.SetInt("SharkLevelPopup", 0);
		}
	}

	public void UpdateMoney(){
		// The money counter shows the saved TotalScore, with its font at 3% of screen width.
		playerMoney.text = ""+PlayerPrefs.GetInt("TotalScore");
		playerMoney.fontSize = Mathf.RoundToInt(Screen.width * 0.03f);
	}

	private void ActivatePrizeText(){
		// Called through Invoke one second after Start, so the counter appears after the entry
		// animation has begun.
		playerMoney.gameObject.SetActive(true);
	}

	public void CashMultiplier(){
		// Adds the same level score and bonus a second time, doubling this level's award. Hiding
		// the 2x button also stops InputActions from reacting to it, since that check requires
		// activeInHierarchy.
		PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("TotalScore") + PlayerPrefs.GetInt("LevelScore") + Bonus);
		UpdateMoney();
		TotalScore.text  = "" + PlayerPrefs.GetInt("TotalScore");
		WatchVideoBTN2X.gameObject.SetActive(false);
	}


	public void ADscall()
  	{
		AdsManager.Instance.SetStatusWithDelay(ReachedPage.LevelComplete, AdsManager.Instance.levelCompleteAdDelay);
		if(!AdsManager.Instance.IsRated) {
			AdsManager.Instance.ShowRateDialog(CurrentLevel);
		}
		if(!AdsManager.Instance.IsShared) {
			AdsManager.Instance.ShowShareDialog(CurrentLevel);
		}
	}

	public void CallRate(){
		AdsManager.Instance.ShowRateDialog(CurrentLevel);
	}

	public void CallShare(){
		AdsManager.Instance.ShowShareDialog(CurrentLevel);
	}


	public void NextButtonFunction(){
		OnButtonClick(NextButton.gameObject);
		// Saves the next level number before loading. The load waits 0.3 s, so the loadLevelName
		// value in place at that point is SharkSelection, set on the last line.
		LoadingPage.intoGame = true;

        PlayerPrefs.SetInt("Level", NextLevel);

		GameHandler.Instance.loadLevelName = "Level" + NextLevel.ToString();	
		StartCoroutine (RequestToLoad ("Loading"));
		GameHandler.Instance.loadLevelName = "SharkSelection";
	}

	public void ReplayFn(){
		OnButtonClick(Replay.gameObject);
		// Decrementing NextLevel brings it back to CurrentLevel; the saved Level key is not
		// changed here.
		NextLevel = NextLevel - 1;
		StartCoroutine(RequestToLoad("Loading"));
		GameHandler.Instance.loadLevelName = "SharkSelection";
	}

	public void HomeFn(){
		OnButtonClick(Home.gameObject);
		NextLevel = NextLevel - 1;
		Debug.Log("jordannnn");
		StartCoroutine(RequestToLoad("Loading"));
		GameHandler.Instance.loadLevelName = "MenuPage";
	}

	/// <summary>
	/// Same actions as the WatchVideoBTN branch of InputActions, for callers outside the tap chain.
	/// </summary>
	public void WatchVideoBTNFn(){
			OnButtonClick(WatchVideoBTN.gameObject);
		AdsManager.Instance.ShowRewardedVideo(RewardType.Coins);

			Debug.Log("WatchVideoBTN");
	}

	public void ShareFn(){
			OnButtonClick(Share.gameObject);
			print("Share");
			FacebookHandler.Instance.Share();
	}

	public void MGamesFN(){
			OnButtonClick(MGames.gameObject);
			AdsManager.Instance.ShowMoreGames();
			print("ShowMoreGames");
	}
	
	public void LikeFn(){
			SocialButtonEvents.Instance.BtnAct_LikeGame();
			OnButtonClick(Like.gameObject);
	}

	public void WatchVideoBTN2XFn(){
		// Mirrors the WatchVideoBTN2X branch of InputActions, without its activeInHierarchy check.
		AdsManager.Instance.ShowRewardedVideo(RewardType.Multiplier);
		OnButtonClick(WatchVideoBTN2X.gameObject);
	}
}
