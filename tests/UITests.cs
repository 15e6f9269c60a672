/*
 * Tests preload PlayerPrefs keys before Start to choose the saved state, then check the level's
 * dialogs, its coin and upgrade economy, and the pause, loading, scene and ad flows. Results are
 * read back from PlayerPrefs, from UI components and audio sources found by name, from the last
 * one-shot clip, from Advertisement.shown and from the text log in output.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class UITests : GameTest
{
    /// <summary>
    /// Reads the saved balance rather than the coinsText label, so the checks see what was actually
    /// stored.
    /// </summary>
    static int Coins => PlayerPrefs.GetInt("coins");

    [Fact]
    public void FirstStartShowsTheStory()
    {
        Start(2);
        Run("wait 1.4");
        // At 1.4 seconds the story is up but its OK button is not, and 0.2 seconds later the
        // button appears.
        Assert.True(Active("storyDailog") && !Active("helpDailog") && !Active("storyOkBtn"));
        Assert.Equal("0", Get<Text>("coinsText").text);
        Run("wait 0.2");
        Assert.True(Active("storyOkBtn"));
    }

    [Fact]
    public void LaterStartsTypeTheHelpAndShowTheUpgrades()
    {
        // With storyBox set to 1 the help dialog opens instead of the story, and gunLevel 2 shows
        // only its second level marker.
        PlayerPrefs.SetInt("storyBox", 1);
        PlayerPrefs.SetInt("coins", 7);
        PlayerPrefs.SetInt("gunLevel", 2);
        PlayerPrefs.SetInt("bazokaImage", 1);
        Start(2);
        Run("wait 0.5");
        Assert.True(Active("helpDailog") && !Active("storyDailog") && Active("gunLevel2"));
        Assert.False(Active("gunLevel3") || Active("healthLevel1") || Active("bazokaImage") || Active("okBtn"));
        Assert.Equal("7", Get<Text>("coinsText").text);
        // The text typed so far must be a prefix of levelInstructions, and after six more seconds
        // it is complete and okBtn is shown.
        Assert.StartsWith(Get<Text>("instructionBox").text, Get<LevelStats>("UIManager").levelInstructions);
        Run("wait 6");
        Assert.Equal(Get<LevelStats>("UIManager").levelInstructions, Get<Text>("instructionBox").text);
        Assert.True(Active("okBtn"));
    }

    [Fact]
    public void StoryOkOpensHelpAndHelpOkStopsTheTypingAndStartsTheMission()
    {
        Start(2);
        Run("wait 0.1", "click UIManager StoryOK", "wait 0.5");
        Assert.Equal(1, PlayerPrefs.GetInt("storyBox"));
        Assert.True(Active("helpDailog") && !Active("storyDailog"));
        Run("click UIManager HelpOK");
        string typed = Get<Text>("instructionBox").text;
        Run("wait 6");
        // After HelpOK the typed text stays frozen, even when six more seconds pass.
        Assert.Equal(typed, Get<Text>("instructionBox").text);
        Assert.False(Active("helpDailog") || Active("okBtn") || Get<AudioSource>("instructionSound").isPlaying);
        Assert.True(Active("mission"));
    }

    [Theory]
    [InlineData(2, 2, "rateUsDailog")]
    [InlineData(3, 5, "bazokaDailog")]
    [InlineData(10, 10, "gameWinDailog")]
    public void WinPaysUnlocksFromTheHighestLevelAndShowsDialogsOnce(int level, int unlocked, string dialog)
    {
        PlayerPrefs.SetInt("UnlockLevels", unlocked);
        PlayerPrefs.SetInt("coins", 10);
        Start(level);
        Run("wait 0.1", "click UIManager GameOverUI true");
        Assert.True(Active("gameWinDailog") && Active(dialog) && Active("nextBtn"));
        Assert.Equal(15, Coins);
        // With 10 coins a win leaves 15. Traced: level 2 with 2 unlocked saves 3, level 3 with 5
        // unlocked keeps 5, and level 10 with 10 unlocked keeps 10 because the level is not below
        // 10.
        Assert.Equal(unlocked == level && level < 10 ? level + 1 : unlocked, PlayerPrefs.GetInt("UnlockLevels"));
        Assert.Equal("gameWin", LastSound("UIManager"));
        Assert.False(Get<AudioSource>("music").enabled);
        Obj(dialog).SetActive(false);
        // A second win shows the hidden rate-us or bazooka dialog again, but not the win dialog
        // itself.
        Run("click UIManager GameOverUI true");
        Assert.Equal(dialog == "gameWinDailog", Active(dialog));
    }

    [Fact]
    public void WinOnLevelNineHasNoNextAndAPhoneShowsAnAdLater()
    {
        Application.platform = RuntimePlatform.Android;
        Start(9);
        // On Android no ad has shown 0.9 seconds after the win, and one has shown after another
        // 0.2 seconds.
        Run("wait 0.1", "click UIManager GameOverUI true", "wait 0.9");
        Assert.False(Active("nextBtn"));
        Assert.Equal(0, Advertisement.shown);
        Run("wait 0.2");
        Assert.Equal(1, Advertisement.shown);
    }

    [Fact]
    public void LoseShowsItsDialogStopsAudioAndAPhoneShowsAnAd()
    {
        Application.platform = RuntimePlatform.IPhonePlayer;
        Start(2);
        // A loss triggered with argument 0 shows its dialog within 1.1 seconds, and on iPhone an
        // ad has shown by then.
        Run("wait 0.1", "click GameManager GameLoose 0", "wait 1.1");
        Assert.True(Active("gameLoseDailog") && !Active("gameWinDailog"));
        Assert.Equal("gameLose", LastSound("UIManager"));
        Assert.False(Get<AudioSource>("Player").enabled);
        Assert.Equal(1, Advertisement.shown);
    }

    [Fact]
    public void DialogButtonsCloseTheirDialogs()
    {
        Start(2);
        foreach (string dialog in new[] { "rateUsDailog", "bazokaDailog", "popUp" })
            Obj(dialog).SetActive(true);
        Run("click UIManager RateUS", "click UIManager BazokaOK", "click UIManager OK");
        // RateUS writes an OpenURL line for the store page to output, which is checked before
        // Later closes the rate-us dialog.
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", output.ToString());
        Obj("rateUsDailog").SetActive(true);
        Run("click UIManager Later");
        Assert.False(Active("rateUsDailog") || Active("bazokaDailog") || Active("popUp"));
    }

    [Theory]
    [InlineData(30, 0, 5, false)]
    [InlineData(10, 0, 10, true)]
    [InlineData(0, 4, 0, false)]
    public void BazookaCostsOrIsFreeFromLevelFourAndIsChargedOnce(int coins, int unlocked, int left, bool tooFew)
    {
        // Traced: 30 coins buy the bazooka and leave 5, 10 coins are too few and leave 10 with the
        // popup shown, and 4 unlocked levels make it free with 0 coins. The second click never
        // charges again.
        PlayerPrefs.SetInt("coins", coins);
        PlayerPrefs.SetInt("UnlockLevels", unlocked);
        Start(2);
        Run("wait 0.1");
        Assert.Equal(tooFew, Active("lockedImage"));
        Run("click UIManager BazokaUpgrade");
        Assert.Equal(tooFew, Active("popUp"));
        Assert.Equal(tooFew, Active("bazokaImage"));
        Assert.Equal(tooFew ? 0 : 1, PlayerPrefs.GetInt("bazokaActivated"));
        Run("click UIManager BazokaUpgrade");
        Assert.Equal(left, Coins);
    }

    [Fact]
    public void PauseAlmostStopsTimeAndResumeBringsItBack()
    {
        Start(2);
        Run("wait 0.1", "click UIManager PauseGame");
        // Pausing sets the time scale to 0.001 rather than zero.
        Assert.Equal(0.001f, Time.timeScale);
        Assert.True(Active("pauseDailog"));
        Assert.False(Get<RCC_CarControllerV3>("car").enabled || Get<AudioSource>("music").enabled);
        Run("click UIManager ResumeGame");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Active("pauseDailog"));
        Assert.True(Get<RCC_CarControllerV3>("car").enabled && Get<AudioSource>("music").enabled);
    }

    [Fact]
    public void NextLevelRaisesTheLevelAndReloadsWithTheLoadingBar()
    {
        Start(2);
        Run("wait 0.1", "click UIManager NextLevel", "wait 0.04");
        Assert.True(Active("LoadingDailog"));
        // 0.04 seconds after NextLevel the loading bar is partly filled, and after another 0.1
        // seconds the level is 3 and the bar is closed.
        Assert.InRange(Get<Image>("loadingSlider").fillAmount, 0.2f, 0.8f);
        Run("wait 0.1");
        Assert.Equal(3, GameManager.Instance.CurrentLevel);
        Assert.False(Active("LoadingDailog"));
    }

    [Theory]
    [InlineData("RestartGame", "GamePlay")]
    [InlineData("FreeKillRestart", "FreeKillMode")]
    [InlineData("MainMenu", "MainMenu")]
    public void SceneButtonsLoadTheirScene(string button, string scene)
    {
        Start(2);
        Run("wait 0.1", "click UIManager " + button, "wait 0.2");
        // The last output line that starts with "scene" must end with this scene's loaded message,
        // and objects remain only when GamePlay reloads.
        Assert.EndsWith("scene " + scene + " loaded", output.ToString().Trim().Split('\n').Last(l => l.StartsWith("scene")).Trim());
        Assert.Equal(scene == "GamePlay", Engine.objects.Any());
    }

    [Fact]
    public void UpgradesCostFiveCoinsUpToLevelThree()
    {
        PlayerPrefs.SetInt("coins", 12);
        PlayerPrefs.SetInt("healthLevel", 3);
        Start(2);
        // Traced: 12 coins pay 5 for each of two gun upgrades, leaving 2 at gunLevel 2, so a third
        // click with 2 coins plays notEnoughMoney.
        Run("wait 0.1", "click UIManager gunUpgrade", "click UIManager gunUpgrade");
        Assert.Equal(2, Coins);
        Assert.Equal(2, PlayerPrefs.GetInt("gunLevel"));
        Assert.True(Active("gunLevel2") && !Active("gunLevel3"));
        Assert.Equal("buyUpgrade", LastSound("UIManager"));
        Run("click UIManager gunUpgrade");
        Assert.Equal("notEnoughMoney", LastSound("UIManager"));
        // Clearing the last clip lets the null check below show that an upgrade already at level 3
        // plays no sound and keeps all 20 coins.
        Get<AudioSource>("UIManager").lastOneShot = null;
        PlayerPrefs.SetInt("coins", 20);
        Run("click UIManager healthUpgrade");
        Assert.Equal(20, Coins);
        Assert.Null(LastSound("UIManager"));
    }

    [Fact]
    public void WatchedRewardedVideoGivesOneCoin()
    {
        PlayerPrefs.SetInt("coins", 3);
        Start(2);
        // A watched rewarded video adds one coin, taking 3 to 4, and refreshes coinsText.
        Run("wait 0.1", "click UIManager ShowRewardedVideo");
        Assert.Equal(4, Coins);
        Assert.Equal("4", Get<Text>("coinsText").text);
    }
}
