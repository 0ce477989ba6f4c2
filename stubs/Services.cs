// Stand-ins for the game's ad, store, sign-in and social services (AdsManager, PlayGameServicesHandler,
// GPlusButtonHandler, FacebookHandler, SocialButtonEvents): not rebuilt here. Each call logs one line that says what
// was asked; nothing is granted, shown or sent, and no reward callback is made.
using System;
using UnityEngine;

public enum RewardType { Coins, Multiplier }

public enum ReachedPage { LevelComplete, LevelFail }

public class AdsManager {
	public static AdsManager Instance { get; } = new AdsManager();

	public float levelCompleteAdDelay, levelFailAdDelay;
	public bool IsRated, IsShared;

	public void SetStatusWithDelay(ReachedPage page, float delay) { Debug.Log("AdsManager.SetStatusWithDelay(" + page + ", " + delay + ")"); }
	public void ShowRateDialog(int level) { Debug.Log("AdsManager.ShowRateDialog(" + level + ")"); }
	public void ShowShareDialog(int level) { Debug.Log("AdsManager.ShowShareDialog(" + level + ")"); }
	public void ShowRewardedVideo(RewardType type) { Debug.Log("AdsManager.ShowRewardedVideo(" + type + ")"); }
	public void ShowMoreGames() { Debug.Log("AdsManager.ShowMoreGames()"); }
}

public class PlayGameServicesHandler {
	public static PlayGameServicesHandler Instance { get; } = new PlayGameServicesHandler();

	public void UnlockAchievement(int index) { Debug.Log("PlayGameServicesHandler.UnlockAchievement(" + index + ")"); }
	public void PushScoreToLeaderBoard(long score, Action<bool> callback) { Debug.Log("PlayGameServicesHandler.PushScoreToLeaderBoard(" + score + ")"); }
}

public class GPlusButtonHandler {
	public static GPlusButtonHandler Instance { get; } = new GPlusButtonHandler();

	public void Show() { Debug.Log("GPlusButtonHandler.Show()"); }
}

public class FacebookHandler {
	public static FacebookHandler Instance { get; } = new FacebookHandler();

	public void Share() { Debug.Log("FacebookHandler.Share()"); }
}

public class SocialButtonEvents {
	public static SocialButtonEvents Instance { get; } = new SocialButtonEvents();

	public void BtnAct_LikeGame() { Debug.Log("SocialButtonEvents.BtnAct_LikeGame()"); }
}
