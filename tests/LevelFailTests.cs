/*
 * Checks the LevelFail screen the same way: its sizing to the screen, its coin label, its button
 * slides, the scenes it loads and the static intance it keeps.
 */
using UnityEngine;
using Xunit;

public class LevelFailTests : ScreenTest {

	[Fact]
	public void EnteringSizesTheScreenShowsTheCoinsAndAsksForTheAd() {
		AdsManager.Instance.levelFailAdDelay = 3;
		// Loaded without Enter so that the screen is 640x600 when the first frame starts it. The
		// board and video insets expected below are the sizes for that screen.
		var screen = (LevelFail)Scene.Load("LevelFail", "TotalScore=500");
		Screen.width = 640;
		Screen.height = 600;
		Engine.Frame();
		Assert.Equal(new Rect(0, 0, 402.5f, 495), screen.Board.pixelInset);
		Assert.Equal(new Rect(0, 0, 112, 32), screen.watchVideo.pixelInset);
		Assert.Equal("500", screen.playerMoney.text);
		// Scene.Load hides the label; it shows within the next second of frames.
		Assert.False(screen.playerMoney.gameObject.activeInHierarchy);
		Engine.Run(1);
		Assert.True(screen.playerMoney.gameObject.activeInHierarchy);
		Assert.Contains("AdsManager.SetStatusWithDelay(LevelFail, 3)", log.ToString());
		Assert.Contains("GPlusButtonHandler.Show()", log.ToString());
	}

	[Fact]
	public void EnteringSlidesTheButtonsIntoPlace() {
		var screen = Enter<LevelFail>();
		Assert.Equal(new Vector3(0.26f, 0.29f, 1f), screen.Home.transform.position);
		Assert.Equal(new Vector3(0.42f, 0.41f, 1f), screen.RetryButton.transform.position);
		Assert.Equal(new Vector3(0.66f, 0.29f, 1f), screen.Mgames.transform.position);
	}

	[Theory]
	[InlineData("RetryButton", "SharkSelection")]
	[InlineData("Home", "MenuPage")]
	public void RetryAndHomeLoadTheLoadingScene(string button, string goesOn) {
		var screen = Enter<LevelFail>();
		Scene.Tap(Field<GUITexture>(screen, button));
		AssertLoadsLoadingAfterTheButton(goesOn);
	}

	[Theory]
	[InlineData("Mgames", "AdsManager.ShowMoreGames()")]
	[InlineData("watchVideo", "AdsManager.ShowRewardedVideo(Coins)")]
	public void MoreGamesAndTheVideoAskForTheirOneService(string button, string asked) {
		var screen = Enter<LevelFail>();
		Assert.Equal(new[] { asked }, Asked(() => Scene.Tap(Field<GUITexture>(screen, button))));
	}

	[Fact]
	public void TheFirstEnabledScreenIsReachableUntilDisabled() {
		var screen = Enter<LevelFail>();
		// The second screen wakes at once on its already active object, yet intance must stay the
		// first.
		new GameObject("second").AddComponent<LevelFail>();
		Assert.Same(screen, LevelFail.intance);
		PlayerPrefs.SetInt("TotalScore", 800);
		LevelFail.intance.UpdateMoney();
		Assert.Equal("800", screen.playerMoney.text);
		// Disabling the first screen must clear intance.
		screen.enabled = false;
		Assert.Null(LevelFail.intance);
	}
}
