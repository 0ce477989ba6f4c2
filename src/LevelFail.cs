/*
 * Runs the level-failed screen. Start sizes each texture against a 1280x800 layout, shows the
 * saved TotalScore, sets the ad state and plays a staggered entry animation. Each frame, Update
 * eases the panel toward cameraRef01 and checks taps on Retry, Home, more games and the video
 * button, in that order, so one tap triggers one action. Retry and Home store the next scene in
 * GameHandler before a coroutine loads the Loading scene 0.3 s later.
 */
using UnityEngine;
using System.Collections;

public class LevelFail : MonoBehaviour {

	/// <summary>
	/// Static handle to the enabled instance. It is set on enable only when empty and cleared
	/// whenever an instance is disabled.
	/// </summary>
	public static LevelFail intance;

	public GUITexture Title;
	public GUITexture Board;
	public GUITexture RetryButton;
	public GUITexture Mgames;
	public GUITexture Home;
	public GUITexture KeepPlaying;
	public GUITexture watchVideo;
	public GUITexture playermoney_panel;
	
	public Transform cameraRef01;
	
	public GUIText playerMoney;
	
	private float delay;
	private float buildTexPageWidth  =  1280.0F;
	private float buildTexPageHeight =  800.0F;
	
	void Awake () {

	}

	void OnEnable(){

		if (intance == null) {
			intance = this;
		}
	}

	void OnDisable(){

		if (intance != null) {
			intance = null;
		}
	}

	void Start () {

		// Sizes are in 1280x800 reference pixels; buttons use the width-only sizer, so even the
		// 224x64 video button keeps its shape.
		GuiTextureSizer(Board, 805, 660);
		GuiTextureSizer(KeepPlaying, 424, 211);
		GuiTextureSizer(Title, 307, 58);
		ButtonTextureSizer(RetryButton, 120, 120);
		ButtonTextureSizer(Mgames, 120, 120);
		ButtonTextureSizer(Home, 120, 120);
		ButtonTextureSizer(watchVideo, 224, 64);
		GuiTextureSizer(playermoney_panel, 286, 66);

		UpdateMoney();

		// The money counter appears one second after Start.
		Invoke("ActivatePrizeText", 1);

        AdsManager.Instance.SetStatusWithDelay(ReachedPage.LevelFail, AdsManager.Instance.levelFailAdDelay);

		GPlusButtonHandler.Instance.Show();

		EntryAnimation();
	}

	void ButtonTextureSizer(GUITexture guiTexture, float textureWidth, float textureHeight){
		// Both axes scale by screen width: 120 on a 1920-wide screen becomes 180 pixels square.
		guiTexture.pixelInset = new Rect(0f, 0f, Screen.width * (textureWidth / buildTexPageWidth),Screen.width * (textureHeight / buildTexPageWidth));
	}

	void EntryAnimation(){
		// Board and title fade at 0.5 s, then Home moves in at 0.9 s, Retry at 1.0 s and more
		// games at 1.1 s.
		delay = 0.5f;
		iTween.FadeTo(Board.gameObject, iTween.Hash("a", 0.5f, "time", 0.5f, "delay", delay, "easetype", iTween.EaseType.linear));
		iTween.FadeTo(Title.gameObject, iTween.Hash("a", 0.5f, "time", 0.5f, "delay", delay, "easetype", iTween.EaseType.linear));
		delay += 0.4f;
		iTween.MoveTo(Home.gameObject, iTween.Hash("position", new Vector3(0.26f, 0.29f, 1f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
		delay += 0.1f;
		iTween.MoveTo(RetryButton.gameObject, iTween.Hash("position", new Vector3(0.42f, 0.41f, 1f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
		delay += 0.1f;
		iTween.MoveTo(Mgames.gameObject, iTween.Hash("position", new Vector3(0.66f, 0.29f, 1f), "time", 0.35f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));
	}

	void callLFad() {

		Debug.Log("callLFad");
	}

	void Update () {
		transform.position = Vector3.Lerp(transform.position, cameraRef01.position, Time.deltaTime * 3);

		InputActions();
	}

	void OnButtonClick(GameObject btnEffect){
		iTween.ScaleTo(btnEffect, iTween.Hash("scale", new Vector3(0.02f, 0.02f, transform.localScale.z), "time", 0.1f, "easetype", iTween.EaseType.easeOutBack));
		iTween.ScaleTo(btnEffect, iTween.Hash("scale", new Vector3(0f, 0f, transform.localScale.z), "time", 0.1f, "delay", 0.05f, "easetype", iTween.EaseType.linear));
	}

	IEnumerator RequestToLoad(string levelName){
		// Waits 0.3 s so the button pop plays before the scene changes.
		yield return new WaitForSeconds(0.3f);
		Application.LoadLevel(levelName);
	}

	void InputActions() {
		if (Input.GetMouseButtonDown (0)) {
			if (RetryButton.GetScreenRect().Contains(Input.mousePosition)) {
				OnButtonClick(RetryButton.gameObject);
				// Stores the next scene name in GameHandler before the delayed load of the Loading
				// scene starts.
				GameHandler.Instance.loadLevelName = "SharkSelection";
				StartCoroutine(RequestToLoad("Loading"));
			}
			else if (Home.GetScreenRect().Contains(Input.mousePosition)) {
				OnButtonClick(Home.gameObject);
				GameHandler.Instance.loadLevelName = "MenuPage";
				StartCoroutine(RequestToLoad("Loading"));
			}
			else if (Mgames.GetScreenRect().Contains(Input.mousePosition)) {
				OnButtonClick(Mgames.gameObject);
					AdsManager.Instance.ShowMoreGames();
			}
			else if (watchVideo.GetScreenRect().Contains(Input.mousePosition)) {
				OnButtonClick(watchVideo.gameObject);
				AdsManager.Instance.ShowRewardedVideo(RewardType.Coins);
				Debug.Log("Watch reward video");
			}
		}
	}

	void GuiTextureSizer(GUITexture guiTexture, float textureWidth, float textureHeight){
		// Scales each axis by its own screen dimension: 805x660 on a 1920x1080 screen becomes
		// 1207.5 by 891 pixels.
		guiTexture.pixelInset = new Rect(0f, 0f, Screen.width * (textureWidth / buildTexPageWidth), Screen.height * (textureHeight / buildTexPageHeight));
	}

	public void UpdateMoney(){
		playerMoney.text = ""+PlayerPrefs.GetInt("TotalScore");
		playerMoney.fontSize = Mathf.RoundToInt(Screen.width * 0.03f);
	}
	
	private void ActivatePrizeText(){
		playerMoney.gameObject.SetActive(true);
	}
}
