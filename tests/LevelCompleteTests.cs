using UnityEngine;
using Xunit;

public class LevelCompleteTests : ScreenTest {

	[Fact]
	public void EnteringAddsTheScoreAndBonusToTheTotal() {
		// With a score of 200 and a total of 1000, the bonus comes out as 120 or 150. A bonus of
		// 150 therefore gives a shown and saved total of 1350.
		var screen = Enter<LevelComplete>("Level=3", "LevelScore=200", "TotalScore=1000");
		int bonus = int.Parse(screen.BonusScore.text);
		Assert.Contains(bonus, new[] { 120, 150 });
		Assert.Equal("200", screen.ScoreText.text);
		Assert.Equal("" + (1200 + bonus), screen.TotalScore.text);
		Assert.Equal("" + (1200 + bonus), Field<GUIText>(screen, "playerMoney").text);
		Assert.Equal(1200 + bonus, PlayerPrefs.GetInt("TotalScore"));
	}

	[Fact]
	public void TheCoinLabelIsSwitchedOnOneSecondAfterEntering() {
		var label = Field<GUIText>(Enter<LevelComplete>(), "playerMoney").gameObject;
		// Enter's frame plus 29 frames make 0.9375 s, since 0.9 / (1/32) = 28.8 and the loop runs
		// while i is below it. Run(0.1f) then adds 4 more frames, reaching 1.0625 s.
		Engine.Run(0.9f);
		Assert.False(label.activeInHierarchy);
		Engine.Run(0.1f);
		Assert.True(label.activeInHierarchy);
	}

	[Theory]
	[InlineData(-1, true)] // a fresh install, with no best score saved
	[InlineData(100000, false)]
	public void TheBestScoreIsSavedAndPushedOnlyWhenBeaten(int best, bool beaten) {
		// With no BestScore saved, PlayerPrefs.GetInt reads 0, so any score beats it. A best of
		// 100000 stays above 200 plus either bonus.
		var screen = best < 0 ? Enter<LevelComplete>("Level=3", "LevelScore=200") : Enter<LevelComplete>("Level=3", "LevelScore=200", "BestScore=" + best);
		int score = 200 + int.Parse(screen.BonusScore.text);
		Assert.Equal(beaten ? score : best, PlayerPrefs.GetInt("BestScore"));
		Assert.Equal(beaten, log.ToString().Contains("PlayGameServicesHandler.PushScoreToLeaderBoard(" + score + ")"));
	}

	[Theory]
	[InlineData(9, "PlayGameServicesHandler.UnlockAchievement(3)")]
	[InlineData(30, "PlayGameServicesHandler.UnlockAchievement(9)")]
	[InlineData(10, null)]
	[InlineData(33, null)]
	public void AnAchievementIsUnlockedOnEveryThirdLevelFrom3To30(int unlocked, string expected) {
		// Per the data, 9 unlocked levels give achievement 3 and 30 give 9, while 10 and 33 give
		// none.
		Enter<LevelComplete>("LevelsUnlocked=" + unlocked);
		Assert.Equal(expected != null, log.ToString().Contains("UnlockAchievement"));
		if (expected != null) Assert.Contains(expected, log.ToString());
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void EnteringAsksForTheAdTheDialogsNotDoneYetAndTheGPlusButton(bool done) {
		// AdsManager.Instance is static and outlives Engine.Restart. Its flags are cleared again
		// right after entering, before any assert can fail and leave them set for later tests.
		AdsManager.Instance.levelCompleteAdDelay = 2;
		AdsManager.Instance.IsRated = AdsManager.Instance.IsShared = done;
		Enter<LevelComplete>("Level=3");
		AdsManager.Instance.IsRated = AdsManager.Instance.IsShared = false;
		Assert.Contains("AdsManager.SetStatusWithDelay(LevelComplete, 2)", log.ToString());
		Assert.Equal(!done, log.ToString().Contains("AdsManager.ShowRateDialog(3)"));
		Assert.Equal(!done, log.ToString().Contains("AdsManager.ShowShareDialog(3)"));
		Assert.Contains("GPlusButtonHandler.Show()", log.ToString());
	}

	[Fact]
	public void EnteringSlidesTheScoresAndButtonsIntoPlace() {
		var screen = Enter<LevelComplete>();
		Assert.Equal(0.585f, screen.TotalScore.transform.position.x);
		Assert.Equal(new Vector3(0.24f, 0.3f, 10f), screen.Home.transform.position);
		Assert.Equal(new Vector3(0.68f, 0.3f, 10f), screen.Share.transform.position);
	}

	[Theory]
	[InlineData("NextButtonFunction", "SharkSelection", 4)]
	[InlineData("ReplayFn", "SharkSelection", 3)]
	[InlineData("HomeFn", "MenuPage", 3)]
	public void NextReplayAndHomeLoadTheLoadingScene(string button, string goesOn, int level) {
		var screen = Enter<LevelComplete>("Level=3");
		// LoadingPage.intoGame is static and Restart leaves it alone, so it is cleared here to see
		// whether this button sets it.
		LoadingPage.intoGame = false;
		Call(screen, button);
		AssertLoadsLoadingAfterTheButton(goesOn);
		Assert.Equal(level, PlayerPrefs.GetInt("Level"));
		Assert.Equal(button == "NextButtonFunction", LoadingPage.intoGame);
	}

	[Theory]
	[InlineData("WatchVideoBTN", "AdsManager.ShowRewardedVideo(Coins)")]
	[InlineData("Share", "FacebookHandler.Share()")]
	[InlineData("MGames", "AdsManager.ShowMoreGames()")]
	[InlineData("Like", "SocialButtonEvents.BtnAct_LikeGame()")]
	[InlineData("WatchVideoBTN2X", "AdsManager.ShowRewardedVideo(Multiplier)")]
	public void EachTapAsksForItsOneService(string button, string asked) {
		var screen = Enter<LevelComplete>();
		// Asked keeps only the log lines with a parenthesis, so the tap must make exactly this one
		// call.
		Assert.Equal(new[] { asked }, Asked(() => Scene.Tap(Field<GUITexture>(screen, button))));
	}

	[Fact]
	public void AHiddenCoinsVideoButtonIgnoresTaps() {
		var button = Field<GUITexture>(Enter<LevelComplete>(), "WatchVideoBTN");
		// The button keeps its rect; only its object is switched off.
		button.gameObject.SetActive(false);
		Assert.Empty(Asked(() => Scene.Tap(button)));
	}

	[Theory]
	[InlineData("WatchVideoBTNFn", "AdsManager.ShowRewardedVideo(Coins)")]
	[InlineData("ShareFn", "FacebookHandler.Share()")]
	[InlineData("MGamesFN", "AdsManager.ShowMoreGames()")]
	[InlineData("LikeFn", "SocialButtonEvents.BtnAct_LikeGame()")]
	[InlineData("WatchVideoBTN2XFn", "AdsManager.ShowRewardedVideo(Multiplier)")]
	[InlineData("CallRate", "AdsManager.ShowRateDialog(3)")]
	[InlineData("CallShare", "AdsManager.ShowShareDialog(3)")]
	public void EachButtonMethodAsksForItsService(string method, string asked) {
		var screen = Enter<LevelComplete>("Level=3");
		Assert.Equal(new[] { asked }, Asked(() => Call(screen, method)));
	}

	[Fact]
	public void TheMultiplierRewardAddsTheScoreAndBonusAgainOnce() {
		var screen = Enter<LevelComplete>("Level=3", "LevelScore=200", "TotalScore=1000");
		// Entering already added 200 plus the bonus to 1000, and the reward adds that sum once
		// more. With a bonus of 150, that is 1000 + 2 * 350 = 1700.
		int total = 1000 + 2 * (200 + int.Parse(screen.BonusScore.text));
		screen.CashMultiplier();
		Assert.Equal(total, PlayerPrefs.GetInt("TotalScore"));
		Assert.Equal("" + total, screen.TotalScore.text);
		Assert.Equal("" + total, Field<GUIText>(screen, "playerMoney").text);
		var button = Field<GUITexture>(screen, "WatchVideoBTN2X");
		Assert.False(button.gameObject.activeInHierarchy);
		// A second tap on the now hidden button must not ask for another video.
		Assert.Empty(Asked(() => Scene.Tap(button)));
	}

	[Theory]
	[InlineData(1, 0)]
	[InlineData(3, 0)]
	[InlineData(2, 2)]
	public void LeavingResetsSharkLevelPopupStates1And3(int state, int after) {
		// The holder is active, so the enabled setter calls the screen's OnDisable.
		Enter<LevelComplete>("SharkLevelPopup=" + state).enabled = false;
		Assert.Equal(after, PlayerPrefs.GetInt("SharkLevelPopup"));
	}

	[Theory]
	[InlineData("ShareMe_Yes")]
	[InlineData("ShareMe_No")]
	[InlineData("RateMe_Yes")]
	[InlineData("RateMe_No")]
	public void EitherAnswerHidesItsPopup(string answer) {
		var screen = Enter<LevelComplete>();
		bool rate = answer.StartsWith("Rate");
		// The flags are set by hand so each answer button has a popup to close.
		screen.showrating = rate;
		screen.showShare = !rate;
		Scene.Tap(Field<GUITexture>(screen, answer));
		Assert.False(screen.showrating || screen.showShare);
		Assert.False((rate ? screen.RateText : screen.ShareText).enabled);
	}
}
